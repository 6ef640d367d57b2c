/*
 * Plays background music as two copies of one track, objects named bgm_name plus "_0" and "_1",
 * alternating them so each restart begins at TopSkip; sound effects are played, stopped or paused
 * by object name. Init or PlayBgm finds the pair and starts copy A, and Exec must then be called
 * repeatedly to schedule the other copy and to step fades. playBGM records which copy started
 * last, and BGM_Name blocks restarting the current track until StopBgm clears it.
 */
using UnityEngine;

namespace MANAGE_SOUND{
    public class MgrSound : MonoBehaviour
    {
        private static int cSample;
        private static int sFrequency;
        private static GameObject BGM_A;
        private static GameObject BGM_B;
        private static int Delay;
        private static string BGM_Name = string.Empty;
        private static int TopSkip = 97160;	//トップスキップ用

        /// <summary>
        /// 1 when copy A was started last, 0 when copy B was; Exec and RestartBgm branch on it.
        /// </summary>
        private static int playBGM;
        private static float m_Volume;
        /// <summary>
        /// Volume change added on each Exec call; 0 means no fade.
        /// </summary>
        private static float m_Fade = 0f;

        private static bool mPause = false;

        public static void Init(string bgm_name, int topskip, int delay)
        {

            // A call naming the current track does nothing, so repeated calls leave playback
            // running.
            if (BGM_Name == bgm_name)
            {
                return;
            }
            BGM_Name = bgm_name;
            mPause = false;
            BGM_A = GameObject.Find(bgm_name + "_0");
            BGM_B = GameObject.Find(bgm_name + "_1");
            if (BGM_A == null) print("Init : A = Null!");
            if (BGM_B == null) print("Init : B = Null!");
            // A name whose copies are missing is not kept, so a later call can start it.
            if (BGM_A == null || BGM_B == null) { BGM_Name = string.Empty; return; }
            TopSkip = topskip;
            Delay = delay;
            // Full volume and no fade, as after PlayBgm, so an earlier fade-out does not carry over.
            BGM_A.GetComponent<AudioSource>().volume = 1;
            BGM_B.GetComponent<AudioSource>().volume = 1;
            m_Volume = 1;
            m_Fade = 0;

            // cSample marks where the leading copy counts as ending: clip length minus Delay.
            // Unlike PlayBgm, loop is not set here.
            cSample = BGM_A.GetComponent<AudioSource>().clip.samples;
            cSample -= Delay;
            sFrequency = BGM_A.GetComponent<AudioSource>().clip.frequency;
            playBGM = 1;

            BGM_A.GetComponent<AudioSource>().Stop();
            BGM_B.GetComponent<AudioSource>().Stop();
            BGM_A.GetComponent<AudioSource>().Play();
        }

        public static void Exec()
        {
            if (BGM_A != null && BGM_B != null)
            {
                if (BGM_A.GetComponent<AudioSource>().isPlaying || BGM_B.GetComponent<AudioSource>().isPlaying)
                {
                    // Once the leader passes Delay + two seconds of samples + TopSkip, the other
                    // copy is scheduled after the leader's remaining samples before cSample. With
                    // a 100 s 44100 Hz clip, Delay 0 and TopSkip 97160, this fires at sample
                    // 185360 and B waits 4224640 samples, about 95.8 s.
                    if (BGM_B.GetComponent<AudioSource>().timeSamples >= Delay + sFrequency * 2 + TopSkip && playBGM == 0)
                    {
                        BGM_A.GetComponent<AudioSource>().Stop();
                        // The delay counts samples at 44100 Hz, so the clip's samples are scaled by
                        // 44100 / frequency: 1 for 44100 Hz clips, 2 for 22050 Hz, 0.91875 for 48000 Hz.
                        BGM_A.GetComponent<AudioSource>().Play((ulong)((cSample - BGM_B.GetComponent<AudioSource>().timeSamples) * (44100f / sFrequency)));
                        BGM_A.GetComponent<AudioSource>().timeSamples = TopSkip;
                        // playBGM flips so the next check watches the copy just scheduled.
                        playBGM = 1;
                    }
                    if (BGM_A.GetComponent<AudioSource>().timeSamples >= Delay + sFrequency * 2 + TopSkip && playBGM == 1)
                    {
                        BGM_B.GetComponent<AudioSource>().Stop();
                        BGM_B.GetComponent<AudioSource>().Play((ulong)((cSample - BGM_A.GetComponent<AudioSource>().timeSamples) * (44100f / sFrequency)));
                        BGM_B.GetComponent<AudioSource>().timeSamples = TopSkip;
                        playBGM = 0;
                    }
                }
            }
            if (m_Fade != 0)
            {
                // StopBgm(60) adds -1/60 per call, so volume reaches 0 after about 60 calls and
                // both copies stop.
                m_Volume += m_Fade;
                if (m_Volume <= 0)
                {
                    m_Volume = 0f;
                    m_Fade = 0;
                    if (BGM_A == null) print("Stop : A = Null!");
                    if (BGM_B == null) print("Stop : B = Null!");
                    BGM_A.GetComponent<AudioSource>().Stop();
                    BGM_B.GetComponent<AudioSource>().Stop();
                }
                else
                {
                    if (BGM_A != null)
                    {
                        BGM_A.GetComponent<AudioSource>().volume = m_Volume;
                    }
                    if (BGM_B != null)
                    {
                        BGM_B.GetComponent<AudioSource>().volume = m_Volume;
                    }
                }
            }
        }

        /// <summary>
        /// Same as Init except it leaves mPause alone, sets both copies to loop and resets volume
        /// and fade after starting A.
        /// </summary>
        public static void PlayBgm(string bgm_name, int topskip, int delay)
        {
            if (BGM_Name == bgm_name)
            {
                print("Play same BGM");
                return;
            }
            BGM_Name = bgm_name;
            BGM_A = GameObject.Find(bgm_name + "_0");
            BGM_B = GameObject.Find(bgm_name + "_1");
            // PlayBgm skips a name whose copies are missing, and forgets it as Init does.
            if (BGM_A == null || BGM_B == null) { BGM_Name = string.Empty; return; }
            TopSkip = topskip;
            Delay = delay;
            BGM_A.GetComponent<AudioSource>().volume = 1;
            BGM_B.GetComponent<AudioSource>().volume = 1;
            cSample = BGM_A.GetComponent<AudioSource>().clip.samples;
            cSample -= Delay;
            sFrequency = BGM_A.GetComponent<AudioSource>().clip.frequency;
            playBGM = 1;

            BGM_A.GetComponent<AudioSource>().Stop();
            BGM_B.GetComponent<AudioSource>().Stop();
            BGM_A.GetComponent<AudioSource>().Play();
            BGM_A.GetComponent<AudioSource>().loop = true;
            BGM_B.GetComponent<AudioSource>().loop = true;

            m_Volume = 1;
            m_Fade = 0;
        }

        public static void StopBgm(int frame)
        {
            // Clearing the name first lets the same track start again, even during a fade; frame 0
            // stops both copies at once, any other value fades over that many Exec calls.
            BGM_Name = string.Empty;
            if (frame == 0)
            {
                if (BGM_A == null || BGM_B == null){
					print("BGM is Null !!!");
					return;
				}
                BGM_A.GetComponent<AudioSource>().Stop();
                BGM_B.GetComponent<AudioSource>().Stop();
            }
            else
            {
                m_Fade = -1f / frame;
            }
        }

        /// <summary>
        /// Each effect is looked up by object name on every call; a missing object only prints a
        /// message.
        /// </summary>
        public static void PlaySe(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go != null)
            {
                go.GetComponent<AudioSource>().Play();
            }
            else
            {
                print("SE Not Found !");
            }
        }
        public static void StopSe(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go != null)
            {
                go.GetComponent<AudioSource>().Stop();
            }
            else
            {
                print("SE Not Found !");
            }

        }
        public static void PauseSe(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go != null)
            {
                go.GetComponent<AudioSource>().Pause();
            }
            else
            {
                print("SE Not Found !");
            }
        }

        public static void PauseBgm()
        {
            // BGM_A and BGM_B must have been found by Init or PlayBgm before pausing.
            mPause = true;
            BGM_A.GetComponent<AudioSource>().Pause();
            BGM_B.GetComponent<AudioSource>().Pause();
        }
        public static void RestartBgm()
        {
            // Nothing happens unless PauseBgm ran; then one copy resumes, A when playBGM is 0,
            // otherwise B.
            if (mPause)
            {
                mPause = false;
                if (playBGM == 0)
                {
                    BGM_A.GetComponent<AudioSource>().Play();
                }
                else
                {
                    BGM_B.GetComponent<AudioSource>().Play();
                }
            }
        }

    }
}
