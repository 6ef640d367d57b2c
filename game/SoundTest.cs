/*
 * Loops music by alternating two AudioSources, with playBGM recording which one is current. Once
 * the current source passes TopSkip plus two seconds of samples (plus Delay), the other source is
 * scheduled to start where the current clip ends. The newly scheduled source then begins at
 * TopSkip.
 */
using UnityEngine;

public class SoundTest : MonoBehaviour {

	GameObject BGM_A;
	GameObject BGM_B;

	private int cSample;
	private int sFrequency;

	int Delay;

	int TopSkip = 97160;


	private int playBGM;

	// Use this for initialization
	void Start () {

		print( "aaaaaaaaaaaaaaaaa" );

		BGM_A = GameObject.Find("Select_0");

		BGM_B = GameObject.Find("Select_1");


		cSample = BGM_A.GetComponent<AudioSource>().clip.samples;
		
		cSample -= Delay;
		
		
		sFrequency = BGM_A.GetComponent<AudioSource>().clip.frequency;
		

		playBGM = 1;


		BGM_A.GetComponent<AudioSource>().Stop();
		BGM_B.GetComponent<AudioSource>().Stop();
		
		BGM_A.GetComponent<AudioSource>().Play();
		

	}
	
	// Update is called once per frame
	void Update () {

		// Requiring playBGM to name the current source makes each handover fire once per pass. For
		// example, at 44100 Hz this triggers at Delay + 185360 samples.
		if( BGM_B.GetComponent<AudioSource>().timeSamples >= Delay + sFrequency*2 + TopSkip && playBGM == 0 ){

			BGM_A.GetComponent<AudioSource>().Stop();
			

			// Delay is the remaining samples scaled by 44100 / frequency, the rate that Play's
			// delay counts in: 1 at 44100 Hz and 0.91875 at 48000 Hz.
			BGM_A.GetComponent<AudioSource>().Play( (ulong)( (cSample - BGM_B.GetComponent<AudioSource>().timeSamples)*(44100f/sFrequency) )  );

			// Setting timeSamples after Play makes the scheduled source begin at TopSkip instead
			// of at the start of the clip.
			BGM_A.GetComponent<AudioSource>().timeSamples = TopSkip;
			
			
			playBGM = 1;
			
			print( "Play_1" );
		}


		
		if( BGM_A.GetComponent<AudioSource>().timeSamples >= Delay + sFrequency*2 + TopSkip && playBGM == 1 ){

		
			BGM_B.GetComponent<AudioSource>().Stop();
			
			
			BGM_B.GetComponent<AudioSource>().Play( (ulong)( (cSample - BGM_A.GetComponent<AudioSource>().timeSamples)*(44100f/sFrequency) ) );

			BGM_B.GetComponent<AudioSource>().timeSamples = TopSkip;

			
			playBGM = 0;
			
			print( "Play_0" );
		}
		
	}
}
