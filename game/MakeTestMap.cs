/*
 * Builds the level at start. It reads comma-separated cell codes from a numbered text asset in
 * Resources and instantiates one prefab per code on a 100-unit grid. It then merges all their
 * meshes into one mesh on the Map object and destroys the pieces.
 */
using UnityEngine;

public class MakeTestMap : MonoBehaviour {

	// プレハブを割り当てる変数
	public GameObject Block_A_1;
	public GameObject Block_A_2;
	public GameObject Floar_A_1;
	public GameObject Floar_B_1;
	public GameObject Floar_C_1;
	public GameObject Hole_A_1;
	public GameObject Hole_A_2;

	public GameObject Wall_A_1;
	public GameObject Wall_B_1;

	public GUISkin skin;
	string DebugMessage;
	int MapNum = 1;   // 現状値を保存しておく 
	// Use this for initialization
	void Start(){
		
		MapNum = 1;
		DebugMessage = "--Debug--\n";
		MakeMap();
	}

	void OnGUI(){
		
		GUI.skin = skin;
	}

	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Vector2 pointPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
		}
		
	}

	void MakeMap(){//ブロックを積み重ねてマップを作ります。

		// Pads to two digits, so MapNum 1 loads MapData_Text/01 and 12 loads MapData_Text/12.
		string FileName = "MapData_Text/";
		if(MapNum <= 9){
			FileName += "0";
		}
		FileName += MapNum;
		Object tx0 = Resources.Load(FileName);
		//テキストファイルを読み込む。

		DebugMessage = "--Debug--\nMapNum = " + MapNum + "\nMapFileName = " + FileName + "\n";

		// If the asset is missing, nothing is built.
		if(tx0 != null){  //ロードできてたら
			TextAsset textasset = tx0 as TextAsset;  
			// Splits only on commas, so a token must match a case string exactly; one carrying a
			// newline or space falls to the default case.
			string[] textdata = textasset.text.Split(',');

			//	|0 , 1 , 2 , 3 \n  | 4,5,6,7,8|\n 
			//読み込むテキストファイルの文字列は基本4つのデータ毎に##番目にデータに応じたオブジェクトを配置して構成されています
			//よってこういうコードになっています。
			
			int i,j,k;
			int z_kosuu = 2;//2にしているのは今のマップデータ量が最大幅2640程度だからです。
			// Room for 10000 pieces, well above the 2 x 38 x 24 = 1824 cells read.
			GameObject[]	ListA = new GameObject[10000];
			int ListACount = 0;
			int Distance = 100;
			int kosuu_x = 38;
			int kosuu_y  = 24;
			// Skips the first four tokens, then reads layer i, row k, column j. For i=1, k=2, j=3
			// that is token 4 + 912 + 76 + 3 = 995, so the file needs at least 1828 tokens or the
			// read throws.
			for(i= 0;i < z_kosuu;i++){
				for(k = 0; k < kosuu_y; k++){
					for(j = 0; j <kosuu_x;j++){
					//このforの#番目はどんな感じで座標が１００おきになって一辺が分かれてそうな構成になるかを示しています。
					//そしてこのforは今書いている処理の性質上１つのmapdataファイル毎に38 x 21枚でなるマップ分示されているセルを
					//見ていくようにしているのでforは基本１つのテキストファイルが38x21最大２組に対してループしています
						switch (textdata[4 + (kosuu_x * kosuu_y * i) + ( kosuu_x * k) + j]) {        
							case "0":
							//何もしない
							break;      
							case "21":  
							// Column j becomes x and row k becomes -z at 100-unit spacing, with y
							// 0 in both layers, so j=3, k=2 lands at (300, 0, -200) in either
							// layer.
							ListA[ListACount] = (GameObject)Instantiate (Block_A_1, new Vector3 ( (float)j *Distance , 0 ,(float)k * Distance * -1), Quaternion.identity); 
							ListACount++;
							break;      
							case "22":  
							ListA[ListACount] = (GameObject)Instantiate (Floar_B_1, new Vector3 ((float) j * Distance , 0 , (float)k * Distance * -1), Quaternion.identity); 
							ListACount++;
							break;      
							case "23":  
							ListA[ListACount] = (GameObject)Instantiate (Floar_C_1, new Vector3 ((float) j * Distance, 0 , (float)k * Distance * -1), Quaternion.identity); 
							ListACount++;
							break;      
							case "24":  
							ListA[ListACount] = (GameObject)Instantiate (Floar_A_1, new Vector3 ((float) j * Distance , 0 , (float)k * Distance * -1), Quaternion.identity); 
							ListACount ++;
							break;      
							case "25":  
							ListA[ListACount] = (GameObject)Instantiate (Hole_A_1, new Vector3 ((float) j * Distance , 0 , (float)k * Distance * -1), Quaternion.identity); 
							ListACount ++;
							break;      
							// Code 27, like 0, places nothing.
							case "27":  
							break;      
							default :
							//マップデータに現状ゴミが表記されているので一応ですが２１～２６番以外はとりあえず床オブジェクトを配置できるようにはしました。
							ListA[ListACount] = (GameObject)Instantiate (Floar_A_1, new Vector3 ((float) j * Distance , 0 , (float)k * Distance * -1), Quaternion.identity); 
							ListACount ++;
							break;      
						}
					}
				}
			}
		//結構長くなりましたが多分ようやくマップデータを元にマップが出来てきます。
		//そしてここからはマップ生成で４００オブジェクト近く並んでそれでマップ作っている影響で負荷が発生している所を結合して１つのオブジェクトでその結合したオブジェクトに
		//張り付いているFixMapMeshクラスで１つのマップに対して固定の処理を書くよう変更しています。
		//実際このような形でマップオブジェクトリストの形にメッシュごとにして配列に記録しているのは
		//実際の動作が行われたときにenemy系の挙動一応後で色々出来るようにと思ってこのようにしました。
			CombineInstance[] combine = new CombineInstance[ListACount];//要素数を空要素がないようにマップデータの数でrefタイプに取得
				//ロードしたテキストファイル分のオブジェクトを配列に積んでいきます。
			for (i = 0; i < ListACount; i++){
				// Mesh and world matrix are read before Destroy, which Unity defers to the end of
				// the frame.
				combine[i].mesh = ListA[i].GetComponent<MeshFilter>().sharedMesh;//メッシュ
				combine[i].transform = ListA[i].GetComponent<Transform>().localToWorldMatrix;//位置情報
			
				Destroy(ListA[i]);//配置したオブジェクトの削除
			} 	
			//マップを結合して入れておくオブジェクトをMapという名前で取得
			GameObject map = GameObject.Find("Map");

			//マップデータの元にしたメッシュを結合してマップメッシュに変更していきます。
			Mesh mesh = new Mesh();
			// All pieces become one mesh baked in world coordinates, which then replaces Map's
			// mesh.
			mesh.CombineMeshes(combine);
			
			//マップオブジェクトのデータを空にしつつマップメッシュデータの示されているオブジェクトをマップデータに変更。
			map.GetComponent<MeshFilter>().mesh.Clear();
			map.GetComponent<MeshFilter>().mesh = mesh;
			map.active = true;
			
			
		}
		
		

	}
}
