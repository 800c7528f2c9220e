/*
 * Runs trailer subtitles from a frame timer. Audio starts once after 2 seconds, the label is
 * rewritten every frame from 4 to 26 seconds, and after 36 seconds the Game scene loads. Skip
 * loads that scene at once.
 */
using UnityEngine;

public class BGSubtitle : MonoBehaviour 
{

	UILabel subtitle;
	AudioSource audioSource;
	float timer;
    bool isPlaying = false;

	// Use this for initialization
	void Start () 
    {

		subtitle = gameObject.GetComponent<UILabel>();
		timer = 0;
		audioSource = gameObject.GetComponent<AudioSource>();

	}
	
	// Update is called once per frame
	void Update () 
    {

        if (timer <= 36)
        {

            timer += Time.deltaTime;

            if (timer > 2 && !isPlaying)
            {
                audioSource.Play();
                isPlaying = true;
            }

            // Every check runs each frame in order, so the last passed threshold wins. At timer 13
            // the text ends as "unexpected situations", and between 16 and 20 seconds and after 26
            // seconds it is empty.
            if (timer > 4)
            {
                subtitle.text = "In all of us";
            }

            if (timer > 6)
            {
                subtitle.text = "lives the spirit of the pioneer";
            }

            if (timer > 8)
            {
                subtitle.text = "";
            }

            if (timer > 10)
            {
                subtitle.text = "and sometimes";
            }

            if (timer > 12)
            {
                subtitle.text = "unexpected situations";
            }

            if (timer > 14)
            {
                subtitle.text = "can inspire us";
            }

            if (timer > 16)
            {
                subtitle.text = "";
            }

            if (timer > 20)
            {
                subtitle.text = "do amazing discoveries";
            }

            if (timer > 22)
            {
                subtitle.text = "which are capable";
            }

            if (timer > 24)
            {
                subtitle.text = "to change the course of history.";
            }

            if (timer > 26)
            {
                subtitle.text = "";
            }

        }
        else
            Application.LoadLevel("Game");
	}

    public void Skip()
    {
        Application.LoadLevel("Game");
    }

}
