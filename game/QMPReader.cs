/*
 * Reads a binary tile-map file into one int array: four header values (width, height, layer count,
 * chip mode) followed by every cell, layer by layer and row by row. Header fields come from fixed
 * byte positions, and cell data starts at byte 162 plus an offset byte stored at 160. A missing
 * file yields an empty array.
 */
using System.IO;
using UnityEngine;

public class QMPReader : MonoBehaviour
{

	public static
	int[]
	QMPRead( string QMPFile )
	{

		if( File.Exists( QMPFile ) )
		{
			Debug.Log(QMPFile + " is Exists");
			FileStream fr = new FileStream( QMPFile , FileMode.Open , FileAccess.Read );
			BinaryReader br = new BinaryReader(fr);

			//マップの大きさ（横）の読み出し
			fr.Seek(0 , SeekOrigin.Begin);
			byte dat_Byte = br.ReadByte();
			// Sizes are 16-bit, low byte first.
			int map_sx = dat_Byte + (br.ReadByte() << 8);
			Debug.Log("map_sx = " + map_sx);

			//マップの大きさ（縦）の読み出し
			fr.Seek(2 , SeekOrigin.Begin);
			dat_Byte = br.ReadByte();
			int map_sy = dat_Byte + (br.ReadByte() << 8);
			Debug.Log("map_sy = " + map_sy);

			//マップのレイヤ数の読み出し
			fr.Seek(8 , SeekOrigin.Begin);
			dat_Byte = br.ReadByte();
			int layer = dat_Byte;
			Debug.Log("layer = " + layer);

			//マップのチップ登録方法の読み出し
			fr.Seek(9 , SeekOrigin.Begin);
			dat_Byte = br.ReadByte();
			int chp_mode = dat_Byte;
			Debug.Log("chp_mode = " + chp_mode);

			//データが格納されているバイト数の読み出し
			//（ここから、マップ上のオフセットを計算してデータを取得します）
			fr.Seek(160 , SeekOrigin.Begin);
			dat_Byte = br.ReadByte();
			int base_offset = dat_Byte;

			// Cell (lc, sy, sx) lands at 4 + map_sx*map_sy*lc + map_sx*sy + sx; in a 10 by 8 map,
			// layer 1, row 2, column 3 is 4 + 80 + 20 + 3 = 107.
			int[] mapData = new int[ 4 + map_sx * map_sy * layer ];
			mapData[ 0 ] = map_sx;
			mapData[ 1 ] = map_sy;
			mapData[ 2 ] = layer;
			mapData[ 3 ] = chp_mode;

			fr.Seek(162 + base_offset , SeekOrigin.Begin);
			
			for(int lc = 0; lc < layer; lc++)
			{
				for(int sy = 0; sy < map_sy; sy++)
				{
					for(int sx = 0; sx < map_sx; sx++)
					{
						int chip = br.ReadByte();
						// Chip mode 1 reads two bytes per cell, a 16-bit number, low byte first.
						if(chp_mode == 1) chip += br.ReadByte() << 8;
						mapData[ 4 + map_sx * map_sy * lc + map_sx * sy + sx ] = chip;
					}
				}
			}

			//ファイルクローズ
			fr.Close();

			//返す
			return mapData;
                    }

		Debug.Log(QMPFile + " is Not Exists");
		return new int[0];
		
	}


	// Use this for initialization
	void Start () {
                            
	}
	
	// Update is called once per frame
	void Update () {
                            
	}
}
