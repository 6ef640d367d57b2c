using UnityEngine;
using System;
using System.IO;


public class ScreenShot_1 : MonoBehaviour {


	// Enptyで試した時のタイマー

	public int CaptureTime = 60;

	public int CaptureType;	// 0-Touch, 1-C key, 2-Timer

	public string SaveDataFolder = string.Empty;

	int CaptureTimeBuf;

	// Use this for initialization
	void Start () {

		// Kept across scene loads, so capture stays active in every scene.
		DontDestroyOnLoad (this.gameObject);

		// フォルダチェック

		if( !Directory.Exists(SaveDataFolder) ){
			
			// An invalid or empty folder falls back to Screenshot under the desktop.
			SaveDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			
			SaveDataFolder += "/Screenshot/";
			
			if(!Directory.Exists(SaveDataFolder)) { 
				// 存在しなかったら作成する。 
				Directory.CreateDirectory(SaveDataFolder); 
			} 
			

		}

		SaveDataFolder = SaveDataFolder.Replace("\\","/");

		
		// Ensures a trailing slash so the file name can be appended directly.
		if( SaveDataFolder.Substring( SaveDataFolder.Length - 1, 1)  != "/" ){
			SaveDataFolder += "/";
		}
		

		print( "Screenshot Save Folder = " + SaveDataFolder );

		// Frames, not seconds; the floor of 10 keeps the timer from capturing too often.
		if( CaptureTime < 10 ){
			CaptureTime = 10;
		}

		CaptureTimeBuf = 0;
	
	}
	
	// Update is called once per frame
	void Update () {

		switch( CaptureType ){

		case 0:	// Touch

			if( Input.touchCount >= 4 ){

				// Fires only on the frame the fourth finger lands.
				if( Input.touches[3].phase == TouchPhase.Began )
				{
					print( "Touch 4 Count" );
					
					Capture();

				}
			}
			break;
		case 1:	// C key
			
			if( Input.GetKeyDown( KeyCode.C ) ){

				print( "C Key Down" );
				
				Capture();
				
			}
			break;

		case 2:

			CaptureTimeBuf++;

			// Captures once every CaptureTime frames; at 60 fps the default of 60 is about once
			// per second.
			CaptureTimeBuf %= CaptureTime;

			if( CaptureTimeBuf == 0 ){
			
				print( "Capture Time = " + Time.realtimeSinceStartup );

				Capture();

			}

			break;
		default:
			break;
		}



	}

	void Capture(){



		// Names go down to the millisecond, so captures in the same second keep their own paths.
		string filePath = SaveDataFolder + "SS__" + System.DateTime.Now.ToString("yyyy_MM_dd__HH_mm_ss_fff") + ".png";

		print("Capture = " + filePath );

		
		Application.CaptureScreenshot( filePath );

	}

}
