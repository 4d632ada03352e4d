using UnityEngine;

public class IdleDetection : MonoBehaviour
{
    /// <summary>
    /// This starts at zero, so with no input the sleeping begins once Time.time passes ten seconds.
    /// </summary>
    private float lastActivityTime;
    private const float inactivityThreshold = 10f; // 10 seconds
    private const float cpuIdleInterval = 0.125f;  // sleep duration in seconds

    private Vector3 lastMousePosition;

    void Start()
    {
        // Initialize idle detection
        lastMousePosition = Input.mousePosition;
    }

    void Update()
    {
        // Check if the mouse moved or any key was pressed
        if (Input.mousePosition != lastMousePosition)
        {
            lastActivityTime = Time.time;
            lastMousePosition = Input.mousePosition;
        }

        if (Input.anyKeyDown)
        {
            lastActivityTime = Time.time;
        }

        if (Time.time - lastActivityTime > inactivityThreshold)
        {
            // This blocks the main thread, so an idle app runs at most about eight frames per
            // second (1 / 0.125 s).
            System.Threading.Thread.Sleep(125);
        }
    }
}
