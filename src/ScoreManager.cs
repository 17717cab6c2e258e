/*
 * Keeps the best score for each game type and difficulty in PlayerPrefs. GetKey maps a LOAIGAME
 * and DOKHOGAME pair to one of the StringManager key constants. The LOAIGAME wrappers resolve that
 * key and then read it or conditionally write it.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one other scripts reach.
    /// </summary>
    public static ScoreManager share;
    private void Awake()
    {
        share = this;
    }
    /// <summary>
    /// Returns 0 when nothing has been stored under the key.
    /// </summary>
    public int GetScore(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }
    /// <summary>
    /// Writes and saves only a strictly higher score, so equal or lower scores leave the record
    /// alone. For example, an old score of 12 and a new one of 15 stores 15, while a new score of
    /// 10 stores nothing.
    /// </summary>
    public void SetScore(string key, int curScore)
    {
        int oldScore = GetScore(key);
        if(curScore > oldScore)
        {
            PlayerPrefs.SetInt(key, curScore);
            PlayerPrefs.Save();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Covers six game types across three difficulties, giving eighteen keys. Any pair not listed
    /// returns string.Empty.
    /// </summary>
    public string GetKey(LOAIGAME lg, DOKHOGAME dk)
    {
        string key = string.Empty;
        switch (lg)
        {
            case LOAIGAME.QUICKMATHEMATIC:
                if (dk == DOKHOGAME.EASY)
                {
                    key = StringManager.QuickMathEasy;
                }else if(dk == DOKHOGAME.HARD)
                {
                    key = StringManager.QuickMathHard;
                }else if(dk == DOKHOGAME.TRAIN)
                {
                    key = StringManager.QuickMathTrain;
                }
                break;
            case LOAIGAME.TRUEFALSE:
                if (dk == DOKHOGAME.EASY)
                {
                    key = StringManager.TrueFalseEasy;
                }
                else if (dk == DOKHOGAME.HARD)
                {
                    key = StringManager.TrueFalseHard;
                }
                else if (dk == DOKHOGAME.TRAIN)
                {
                    key = StringManager.TrueFalseTrain;
                }
                break;
            case LOAIGAME.MULTIPLICATIONTABLE:
                if (dk == DOKHOGAME.EASY)
                {
                    key = StringManager.BangCuuChuongEasy;
                }
                else if (dk == DOKHOGAME.HARD)
                {
                    key = StringManager.BangCuuChuongHard;
                }
                else if (dk == DOKHOGAME.TRAIN)
                {
                    key = StringManager.BangCuuChuongTrain;
                }
                break;
            case LOAIGAME.BALANCE:
                if (dk == DOKHOGAME.EASY)
                {
                    key = StringManager.SoSanhEasy;
                }
                else if (dk == DOKHOGAME.HARD)
                {
                    key = StringManager.SoSanhHard;
                }
                else if (dk == DOKHOGAME.TRAIN)
                {
                    key = StringManager.SoSanhTrain;
                }
                break;
            case LOAIGAME.INPUTMATH:
                if (dk == DOKHOGAME.EASY)
                {
                    key = StringManager.NhapSoEasy;
                }
                else if (dk == DOKHOGAME.HARD)
                {
                    key = StringManager.NhapSoHard;
                }
                else if (dk == DOKHOGAME.TRAIN)
                {
                    key = StringManager.NhapSoTrain;
                }
                break;
            case LOAIGAME.ALLCATEGORIES:
                if (dk == DOKHOGAME.EASY)
                {
                    key = StringManager.AllTheLoaiEasy;
                }
                else if (dk == DOKHOGAME.HARD)
                {
                    key = StringManager.AllTheLoaiHard;
                }
                else if (dk == DOKHOGAME.TRAIN)
                {
                    key = StringManager.AllTheLoaiTrain;
                }
                break;
        }
        return key;
    }
    /// <summary>
    /// Reads the stored best for the pair, or 0 if none is stored.
    /// </summary>
    public int GetScoreFromLOAIGAME(LOAIGAME l, DOKHOGAME d)
    {
        string key = GetKey(l, d);
        return GetScore(key);
    }
    /// <summary>
    /// Stores curScore for the pair only if it beats the saved best.
    /// </summary>
    public void SetScoreFromLOAIGAME(LOAIGAME l, DOKHOGAME d, int curScore)
    {
        string key = GetKey(l, d);
        SetScore(key, curScore);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
