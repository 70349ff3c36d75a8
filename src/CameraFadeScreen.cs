/*
 * Fades a full-screen colour overlay and can load the next scene once a fade finishes. A 1x1
 * texture holds the current colour and is drawn as a label over the whole screen at GUI depth
 * -1000 while its alpha is above zero. OnGUI steps that colour toward the target by a per-second
 * delta. On wake the overlay starts opaque black and clears over 3 seconds.
 */
using UnityEngine;

public class CameraFadeScreen : MonoBehaviour {

	private Texture2D	m_FadeTexture;									        
	private GUIStyle	m_BackgroundStyle	= new GUIStyle();

	private Color		m_CurrentScreenOverlayColor = new Color(0,0,0,0);
	private Color		m_TargetScreenOverlayColor 	= new Color(0,0,0,0);
	private Color		m_DeltaColor 				= new Color(0,0,0,0);
	private int 		m_FadeGUIDepth 				= -1000;

	private bool changeLevel = false;	
		
	void Awake()
	{
		m_FadeTexture 			= new Texture2D(1,1);
	    m_BackgroundStyle.normal.background = m_FadeTexture;

	    SetScreenOverlayColor(new Color(0,0,0,1));
	    StartFade(new Color(0,0,0,0), 3.0f);
	}

	void OnGUI()
	{
	    if (m_CurrentScreenOverlayColor != m_TargetScreenOverlayColor)
	    {
	        // Only alpha decides the snap: when the gap left is smaller than one step it jumps to
	        // the target; e.g. 1 to 0 over 3 s moves alpha about 0.333 per second.
	        if (Mathf.Abs(m_CurrentScreenOverlayColor.a - m_TargetScreenOverlayColor.a) < Mathf.Abs(m_DeltaColor.a) * Time.deltaTime)
	        {
	            m_CurrentScreenOverlayColor = m_TargetScreenOverlayColor;
	            SetScreenOverlayColor(m_CurrentScreenOverlayColor);
	            m_DeltaColor = new Color(0,0,0,0);
	        }
	        else
	        {
	            SetScreenOverlayColor(m_CurrentScreenOverlayColor + m_DeltaColor * Time.deltaTime);
	        }
	    }else
	    if(changeLevel){

			// After the last scene the index wraps back to 0.
			int levelIndex = Application.loadedLevel +1;
			if(levelIndex>=Application.levelCount){
				levelIndex = 0;
			}

			Application.LoadLevel(levelIndex);
	    }


	    if (m_CurrentScreenOverlayColor.a > 0){

	        GUI.depth = m_FadeGUIDepth;
	        GUI.Label(new Rect(-10, -10, Screen.width+10, Screen.height+10), m_FadeTexture, m_BackgroundStyle);
	    }
	}


	public void SetScreenOverlayColor(Color newScreenOverlayColor)
	{
		m_CurrentScreenOverlayColor = newScreenOverlayColor;
		m_FadeTexture.SetPixel(0,0,m_CurrentScreenOverlayColor);
		m_FadeTexture.Apply();
	}

	public void StartFade(Color newScreenOverlayColor, float fadeDuration)
	{
	    if (fadeDuration <= 0.0f)
	    {
	        // The target moves too, so OnGUI sees the fade as done.
	        m_TargetScreenOverlayColor = newScreenOverlayColor;
	        SetScreenOverlayColor(newScreenOverlayColor);
	    }
	    else
	    {
	        m_TargetScreenOverlayColor = newScreenOverlayColor;
	        // Delta is per second, so OnGUI scales it by Time.deltaTime.
	        m_DeltaColor = (m_TargetScreenOverlayColor - m_CurrentScreenOverlayColor) / fadeDuration;
	    }
	}

	public void StartFadeToNextLevel(Color newScreenOverlayColor, float fadeDuration)
	{
		changeLevel = true;
		StartFade(newScreenOverlayColor, fadeDuration);
	}
	
}
