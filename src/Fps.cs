/*
 * On-screen frame counter. Update counts frames and, once at least 0.01 s of real time has passed,
 * divides the count by the elapsed time. For example, 2 frames over 0.02 s gives 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fps : MonoBehaviour
{
    private Text text;

    private float m_LastUpdateShowTime = 0f;

    private int m_FrameUpdate = 0;

    private float m_UpdateShowDeltaTime = 0.01f;

    private float m_FPS;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
    }

    private void Awake()
    {
        // Caps the frame rate at 100 before the first frame.
        Application.targetFrameRate = 100;
    }
    void Update()
    {
        m_FrameUpdate++;
        // The text shows the previous measurement; a newly computed value appears on the next
        // frame.
        text.text = m_FPS.ToString("0.");
        if (Time.realtimeSinceStartup - m_LastUpdateShowTime >= m_UpdateShowDeltaTime)
        {
            m_FPS = m_FrameUpdate / (Time.realtimeSinceStartup - m_LastUpdateShowTime);
            m_FrameUpdate = 0;
            m_LastUpdateShowTime = Time.realtimeSinceStartup;
        }
    }
}
