/*
 * Saves and reads int, float and string values under string labels through PlayerPrefs; a label
 * never saved loads as the PlayerPrefs default for its type.
 */
using UnityEngine;

namespace MANAGE_SAVE{
	//	シーン間等でのデータの共有をセーブを使って行うアプローチ。だるいけど、まあ、動くかな！
	public	class	ManageSave:MonoBehaviour{
		public	static	void Save(string	label,int	val){
			PlayerPrefs.SetInt(label,val);
		}
		public	static	void Save(string	label,float	val){
			PlayerPrefs.SetFloat(label,val);
		}
		public	static	void Save(string	label,string	val){
			PlayerPrefs.SetString(label,val);
		}

		public	static	int Load_I(string label){
			return PlayerPrefs.GetInt(label);
		}
		public	static	float Load_F(string label){
			return PlayerPrefs.GetFloat(label);
		}
		public	static	string Load_S(string label){
			return PlayerPrefs.GetString(label);
		}
	}

}
