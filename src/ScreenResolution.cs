using System;
using UnityEngine;

public class ScreenResolution : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Awake()
    {
        ScreenSize();
    }
    private void ScreenSize()
    {
        float deviceResolutionRatio = ((float)Screen.height / (float)Screen.width);
        deviceResolutionRatio = (float)Math.Round(deviceResolutionRatio, 2);
        // Orthographic size scales with the height-to-width ratio, rounded to two places, and
        // equals 5 at 1.67; 1920×1080 gives 1.78 and about 5.33.
        this.transform.GetComponent<Camera>().orthographicSize = (deviceResolutionRatio * 5) / 1.67f;
    }
}
