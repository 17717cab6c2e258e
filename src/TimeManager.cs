/*
 * Runs the per-question countdown. InitTime loads GameManager.maxTime, starts the dog run and
 * shows the count. Update then subtracts one whole second at a time while isCheckTime is set. At
 * zero it stops and calls GameManager.WorkWatchAds, and TatTime stops the timer early and clears
 * the display.
 */
using TMPro;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    public static TimeManager share;
    public float timeCheck = 5.0f;
    public bool isCheckTime = false;
    public float lastTimeCheck = 0;
    public TextMeshPro txtShowTime;
    private void Awake()
    {
        share = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void InitTime()
    {
        timeCheck = GameManager.share.maxTime;
        // The dog run is given one second less than the countdown.
        DogManager.share.InitDogRun(timeCheck-1);
        txtShowTime.text = string.Empty + (int)timeCheck;
        lastTimeCheck = Time.time;
        isCheckTime = true;
    }
    public void TatTime()
    {
        isCheckTime = false;
        txtShowTime.text = string.Empty;
        DogManager.share.ResetCho();
    }
    // Update is called once per frame
    void Update()
    {
        if (isCheckTime)
        {
            
            // Counts whole seconds from lastTimeCheck and resets it on each tick, so frame timing
            // drift is not carried over.
            if (Time.time - lastTimeCheck >= 1.0f)
            {
                timeCheck--;
                lastTimeCheck = Time.time;
                txtShowTime.text = string.Empty + (int)timeCheck;
                if(timeCheck <= 0)
                {
                    isCheckTime = false;
                    GameManager.share.WorkWatchAds();
                }
            }
        }
    }
}
