/*
 * Holds AudioSource references assigned in the Inspector. Other scripts find this with
 * FindObjectOfType<AudioManager>() and call Play on a field directly, so every field they use must
 * be assigned in the scene.
 */
using UnityEngine;


public class AudioManager : MonoBehaviour
{
    public AudioSource[] ColSound;
    public AudioSource[] Fail;
    public AudioSource AirStrike;
    public AudioSource AirStrikeLong;
    public AudioSource AirStrikeShort;
    public AudioSource BallFall;
    public AudioSource BallAirFall;
    public AudioSource CompSound;
    public AudioSource Tap;
    public AudioSource Swipe;
    public AudioSource CompSound1;
    public AudioSource PowerUp;
    public AudioSource Spring;
    public AudioSource ButtonTap;
    public AudioSource Success;
}
