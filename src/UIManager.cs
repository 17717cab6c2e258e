/*
 * Holds the sound toggle and the more-games button. StateBatDau shows or hides both together. The
 * sound handler flips statusAmThanh between TURNON and TURNOFF and swaps the button sprite to
 * match. The other handler opens a fixed store listing, and both handlers play the click sound
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager share;
    public Sprite imageBatSound;
    public Sprite imageTatSound;
    public TYPESOUND statusAmThanh;
    public Button btnAmThanh;
    public Button btnMoreGame;
    private void Awake()
    {
        share = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void StateBatDau(bool status)
    {
        btnAmThanh.gameObject.SetActive(status);
        btnMoreGame.gameObject.SetActive(status);
    }
    /// <summary>
    /// Only the stored state and the sprite change here; nothing else in this class reads
    /// statusAmThanh.
    /// </summary>
    public void _nhanBtnAmThanh()
    {
        AudioManager.share.Click();
        switch (statusAmThanh)
        {
            case TYPESOUND.TURNON:
                statusAmThanh = TYPESOUND.TURNOFF;
                btnAmThanh.GetComponent<Image>().sprite = imageTatSound;
                break;
            case TYPESOUND.TURNOFF:
                statusAmThanh = TYPESOUND.TURNON;
                btnAmThanh.GetComponent<Image>().sprite = imageBatSound;
                break;
        }
    }
    public void _nhanMoreGame()
    {
        AudioManager.share.Click();
        // Opens a fixed store listing through the platform's URL handler.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
}
