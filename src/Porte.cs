/*
 * Moves the door's local position between closedLocalPosition and openLocalPosition over duration
 * seconds after Open or Close is called. Update interpolates using the startTime, destTime and
 * moving fields that those two methods set, and plays the AudioSource, if there is one, only while
 * the door moves.
 */
using UnityEngine;

public class Porte : MonoBehaviour {
    private float startTime;
    private float destTime;
    private bool moving;
    public Vector3 openLocalPosition = new Vector3(0, 3, 0);
    public Vector3 closedLocalPosition = new Vector3(0, 0, 0);

    public float duration = 1.0f; 

    private Vector3 destPosition = new Vector3(0, 0, 0);
    private Vector3 startPosition = new Vector3(0, 0, 0);

    // Use this for initialization
    void Start () {
        startTime = 0.0f;
        destTime = 0.0f + duration;
    }
	
	// Update is called once per frame
	void Update () {
        if (moving)
        {
            // The fraction of the time from startTime to destTime reached at Time.time sets the
            // point between startPosition and destPosition, and Vector3.Lerp clamps that fraction
            // to 0..1.
            transform.localPosition = Vector3.Lerp(startPosition, destPosition, percent(startTime, destTime, Time.time));
            if (GetComponent<AudioSource>() != null && !GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
            // Once destTime is reached the move ends and the sound pauses, leaving the door at
            // destPosition.
            if (percent(startTime, destTime, Time.time) >= 1)
            {
                moving = false;
                if (GetComponent<AudioSource>() != null && GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().Pause();
                }
            }

        }
        else
        {
            // An idle door keeps its sound paused.
            if (GetComponent<AudioSource>() != null && GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Pause();
            }
        }
	}


    public bool isMoving()
    {
        return moving;
    }

    public void Open()
    {
        startPosition = closedLocalPosition;
        destPosition = openLocalPosition;
        // Reversing during a move keeps the door where it is. The remaining distance divided by
        // the full distance is the share of duration still to go, and the timeline is shifted so
        // that now already sits at the share covered. Example with duration 1, closed y 0 and open
        // y 3, when Open is called while closing at y 1.2: percentage is 1.8/3 = 0.6, so destTime
        // is now+0.6 and startTime is now-0.4, and Lerp resumes at 0.4, which is y 1.2.
        if (moving)
        {
            Vector3 relativeVector = destPosition - transform.localPosition;
            float percentage = (relativeVector.magnitude / (destPosition - startPosition).magnitude);
            destTime = Time.time + (percentage * duration);
            startTime = Time.time - ((1 - percentage) * duration);
        }
        else
        {
            // From rest the full duration is used, starting now.
            destTime = Time.time + duration;
            startTime = Time.time;
            moving = true;
        }
    }

    /// <summary>
    /// Same as Open with the two end positions swapped.
    /// </summary>
    public void Close()
    {
        startPosition = openLocalPosition;
        destPosition = closedLocalPosition;
        if (moving)
        {
            Vector3 relativeVector = destPosition - transform.localPosition;
            float percentage = (relativeVector.magnitude / (destPosition - startPosition).magnitude);
            destTime = Time.time + (percentage * duration);
            startTime = Time.time - ((1 - percentage) * duration);
        }
        else
        {
            destTime = Time.time + duration;
            startTime = Time.time;
            moving = true;
        }
    }

    /// <summary>
    /// Gives 0 at min and 1 at max, and values outside that range for x outside it.
    /// </summary>
    private float percent(float min, float max, float x)
    {
        return (x - min) / (max - min);
    }
}
