/*
 * Pulses _Alpha on this renderer's own material copy between 0 and 1 in steps of 0.05 per frame,
 * so each rise or fall takes about 20 frames.
 */
using UnityEngine;

public class AlphaAnimationTest : MonoBehaviour {
    float g_fAlpha;
    float g_fAlphaAdd;

    // Use this for initialization
    void Start () {
        g_fAlpha = 0.0f;
        g_fAlphaAdd = 0.05f;
    }
    // Update is called once per frame
    void Update () {
        g_fAlpha += g_fAlphaAdd;
        if( g_fAlpha >= 1.0f ) {
            g_fAlphaAdd = -0.05f;
        }
        else if( g_fAlpha <= 0.0f ) {
            g_fAlphaAdd = 0.05f;
        }

        GetComponent<Renderer>().material.SetFloat("_Alpha", g_fAlpha);

    }
}
