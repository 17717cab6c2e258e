/*
 * Runs a tap-driven math quiz as one state machine over curState. Update turns a mouse click or
 * the Space key into a new curState and then calls LoadStateGame, which shows and hides the panels
 * for that state, slides the relevant buttons in with LeanTween, and asks Question, TimeManager,
 * BangCuuChuong or the popups to do their part. A category tap sets typeGame, a difficulty tap
 * sets doKho and maxTime through InitGamePlay, and GetState maps typeGame to the matching play
 * state. A right answer raises curScore, passes it to ScoreManager and loads the next question
 * after a half-second wait. A wrong answer reveals the right one and moves to the ads prompt or to
 * game over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// SetActive is called only inside LoadStateGame, and every change of curState in this class is
/// followed by a call to it, so a new transition should keep that pairing or the screen will not
/// follow the state.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, which Unity runs before any Start, so other scripts can use it from their
    /// own Start; a second instance would overwrite it.
    /// </summary>
    public static GameManager share;
    /// <summary>
    /// Chosen category, copied from the tapped button's BtnManager.btn. It is read by GetState,
    /// InitGamePlay, the difficulty tab title and the score storage calls.
    /// </summary>
    public LOAIGAME typeGame;
    /// <summary>
    /// Chosen difficulty, copied from BtnManager.kho except when that is VIEW. It selects maxTime
    /// in InitGamePlay and keys the stored best scores.
    /// </summary>
    public DOKHOGAME doKho;
    /// <summary>
    /// Screen currently shown; LoadStateGame reads it, so assign it before calling.
    /// </summary>
    public STATEGAME curState;
    /// <summary>
    /// Category buttons laid out by InitAllTheLoai in two columns, with even indices on the left
    /// and odd indices on the right.
    /// </summary>
    public List<GameObject> allTheLoai;
    /// <summary>
    /// Difficulty buttons in one column; the label loop skips the last entry, and index 3 is shown
    /// only when typeGame is MULTIPLICATIONTABLE.
    /// </summary>
    public List<GameObject> allDoKho;
    /// <summary>
    /// Panel roots switched on and off by LoadStateGame; the cases set them explicitly instead of
    /// clearing everything first, so a new state must turn off whatever it does not use.
    /// </summary>
    public GameObject statePlayGame;
    public GameObject stateStartGame;
    public GameObject parBtnStart;
    public GameObject parBtnDoKho;
    public GameObject parViewCuuChuong;
    public GameObject parAnsFour;
    public GameObject parKeyInput;
    public GameObject parTrueFalse;
    public GameObject parSoSanh;
    public GameObject parQuestion;

    /// <summary>
    /// Answer buttons per layout; child 0 of each holds the SpriteRenderer that is recoloured for
    /// feedback, and its Answer component carries status or kieuKey.
    /// </summary>
    public List<GameObject> allAnsFour;
    public List<GameObject> allAnsKey;
    public List<GameObject> allAnsTrueFalse;
    public List<GameObject> allAnsSoSanh;

    /// <summary>
    /// Anchors from which the Init methods place the first item of each layout, stepping by the
    /// matching dist fields.
    /// </summary>
    public Vector3 firstPosAnsFour;
    public Vector3 firstPosAnsKey;
    public Vector3 firstPosTrueFalse;
    public Vector3 firstPosSoSanh;
    public Vector3 firstPosTheLoai;
    public Vector3 firstPosDoKho;

    /// <summary>
    /// Column and row spacing of the category grid; distYTheLoai also spaces the difficulty column.
    /// </summary>
    public float distXTheLoai;
    public float distYTheLoai;

    public float distXSoSanh;

    public float distXFour;
    public float distYFour;
    public float distXTrueFalse;

    public float distXKey;
    public float distYKey;


    /// <summary>
    /// Right answers in the current run; ResetGamePlay zeroes it, while continuing after the ads
    /// prompt keeps it.
    /// </summary>
    public int curScore;
    /// <summary>
    /// Set by InitGamePlay from doKho: 15 for EASY, 5 for HARD, -1 for TRAIN, and 10 more for Input
    /// Math when not -1.
    /// </summary>
    public int maxTime;

    /// <summary>
    /// Put back to 1 and 5 by ResetGamePlay on the difficulty screen and on retry.
    /// </summary>
    public int minNum;
    public int maxNum;

    /// <summary>
    /// Shows "SCORE:n"; rewritten on reset and after each right answer.
    /// </summary>
    public TextMeshPro txtScore;
    /// <summary>
    /// Feedback sprites: green for a right or revealed answer, red for the wrong tap, yellow for a
    /// pressed key, and default for the idle look that the Init methods and DelayColor restore.
    /// </summary>
    public Sprite imageGreen;
    public Sprite imageRed;
    public Sprite imageDefault;
    public Sprite imageYellow;

    public TextMeshPro txtNameTabDoKho;

    public GameObject btnBack;

    /// <summary>
    /// Instantiated at posInsEffect whenever an answer is judged.
    /// </summary>
    public GameObject effectBad;
    public GameObject effectGood;
    public Vector3 posInsEffect;

    /// <summary>
    /// Popups that slide up from 20 units below posPopup; the ads prompt is shifted 0.8 units to
    /// the right.
    /// </summary>
    public GameObject parGameOver;
    public GameObject parAskWatchAds;
    public Vector3 posPopup;
    // True from a right answer until the next question loads; any other state loaded meanwhile clears it.
    bool isDoiCauMoi;

    

    /// <summary>
    /// Runs before any Start, so share is ready when other components start.
    /// </summary>
    private void Awake()
    {
        share = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Setting curState alone changes nothing on screen, because only LoadStateGame switches
        // panels.
        curState = STATEGAME.SELECTLOAIGAME;
        LoadStateGame();

    }

    //SETUP CHỌN THỂ LOẠI
    void InitAllTheLoai()
    {
        //xếp tất cả thể loại thành 2 cột
        //cot trai 0,2,4
        //cot phai 1,3,5

        for(int i = 0; i < allTheLoai.Count; i++)
        {
            // Grid slot: even i goes in the left column, odd i sits distXTheLoai to the right, and
            // row i/2 steps down. For example, i = 3 lands at x + distXTheLoai, y - distYTheLoai.
            Vector3 pos = new Vector3(firstPosTheLoai.x + (i % 2 == 0 ? 0 : distXTheLoai), firstPosTheLoai.y - (i / 2) * distYTheLoai, firstPosTheLoai.z);
            allTheLoai[i].transform.position = pos;
        }

        for (int i = 0; i < allTheLoai.Count; i++)
        {
            Vector3 pos = allTheLoai[i].transform.position;
            // Pushes each button 10 units off its own side so the tween below can slide it back
            // in.
            allTheLoai[i].transform.position = new Vector3(pos.x + (i % 2 == 0 ? -10 : 10), pos.y, pos.z);
        }

        for(int i = 0; i < allTheLoai.Count; i++)
        {
            Vector3 pos = allTheLoai[i].transform.position;
            // Reverses the offset, so each tween ends exactly on the grid slot computed first.
            pos = new Vector3(pos.x + (i % 2 == 0 ? 10 : -10), pos.y, pos.z);

            // Rows arrive in turn: items 0–1 take 0.5 s, 2–3 take 0.7 s, and the rest take 0.9 s.
            if(i <= 1 )
            {
                LeanTween.move(allTheLoai[i], pos, 0.5f);
            }
            else if( i <= 3)
            {
                LeanTween.move(allTheLoai[i], pos, 0.7f);
            }
            else
            {
                LeanTween.move(allTheLoai[i], pos, 0.9f);
            }
        }
    }

    //SETUP CHON DO KHO
    void InitAllDoKho()
    {
        for(int i = 0; i < allDoKho.Count; i++)
        {
            // Single column starting at firstPosDoKho, one distYTheLoai apart.
            Vector3 pos = new Vector3(firstPosDoKho.x , firstPosDoKho.y - i * distYTheLoai, firstPosDoKho.z);
            allDoKho[i].transform.position = pos;
        }

        for(int i = 0; i < allDoKho.Count - 1; i++)
        {
            // Label path: third child, then its first child, which must hold a TextMeshPro. Index
            // 0 shows the EASY best, 1 shows HARD, and any other index shows TRAIN.
            allDoKho[i].transform.GetChild(2).GetChild(0).GetComponent<TextMeshPro>().text = "BEST: "+ ScoreManager.share.GetScoreFromLOAIGAME(typeGame, (i == 0 ? DOKHOGAME.EASY : i == 1 ? DOKHOGAME.HARD : DOKHOGAME.TRAIN));
        }

        for(int i = 0; i < allDoKho.Count; i++)
        {
            Vector3 pos = allDoKho[i].transform.position;
            // Drops every button 20 units so the next loop can tween it up into place.
            allDoKho[i].transform.position = new Vector3(pos.x, pos.y - 20, pos.z);
        }

        for (int i = 0; i < allDoKho.Count; i++)
        {
            Vector3 pos = allDoKho[i].transform.position;

            pos.y += 20;

            // Each later button takes 0.1 s longer; with four buttons the times are 0.5, 0.6, 0.7
            // and 0.8 s.
            LeanTween.move(allDoKho[i], pos, 0.5f + i * 0.1f);
        }

        // Title for the difficulty tab; a category outside these cases keeps the previous text.
        switch (typeGame)
        {
            case LOAIGAME.QUICKMATHEMATIC:
                txtNameTabDoKho.text = "Quick Mathematic";
                break;
            case LOAIGAME.TRUEFALSE:
                txtNameTabDoKho.text = "True False";
                break;
            case LOAIGAME.MULTIPLICATIONTABLE:
                txtNameTabDoKho.text = "Multiplication Table";
                break;
            case LOAIGAME.BALANCE:
                txtNameTabDoKho.text = "Balance";
                break;
            case LOAIGAME.INPUTMATH:
                txtNameTabDoKho.text = "Input Math";
                break;
            case LOAIGAME.ALLCATEGORIES:
                txtNameTabDoKho.text = "All Categories";
                break;
        }
    }

    void InitAnsFour()
    {
        for(int i = 0; i < allAnsFour.Count; i++)
        {
            // Clears the green or red left from the previous question before laying out the next
            // one.
            allAnsFour[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageDefault;
            // Same 2×2 rule as the category grid, with its own spacing.
            Vector3 pos = new Vector3(firstPosAnsFour.x + (i % 2 == 0 ? 0 : distXFour), firstPosAnsFour.y - (i / 2) * distYFour, firstPosAnsFour.z);
            allAnsFour[i].transform.position = pos;
        }

        for (int i = 0; i < allAnsFour.Count; i++)
        {
            Vector3 pos = allAnsFour[i].transform.position;
            allAnsFour[i].transform.position = new Vector3(pos.x + (i % 2 == 0 ? -10 : 10), pos.y, pos.z);
        }

        for (int i = 0; i < allAnsFour.Count; i++)
        {
            Vector3 pos = allAnsFour[i].transform.position;
            pos = new Vector3(pos.x + (i % 2 == 0 ? 10 : -10), pos.y, pos.z);

            // Top row slides in over 0.5 s, bottom row over 0.7 s.
            if (i <= 1)
            {
                LeanTween.move(allAnsFour[i], pos, 0.5f);
            }
            else
            {
                LeanTween.move(allAnsFour[i], pos, 0.7f);
            }
        }
    }

    void InitAnsSoSanh()
    {
        for (int i = 0; i < allAnsSoSanh.Count; i++)
        {
            allAnsSoSanh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageDefault;
            // Choices in one row, distXSoSanh apart.
            Vector3 pos = new Vector3(firstPosSoSanh.x + i * distXSoSanh, firstPosSoSanh.y, firstPosSoSanh.z);
            allAnsSoSanh[i].transform.position = pos;
        }

        for (int i = 0; i < allAnsSoSanh.Count; i++)
        {
            Vector3 pos = allAnsSoSanh[i].transform.position;
            // Index 0 starts 10 units left, 2 starts 10 units right, and 1 starts 10 units below,
            // so the row enters from three sides; any further index gets no offset.
            allAnsSoSanh[i].transform.position = new Vector3(pos.x + (i == 0 ? -10 : i == 2 ? 10 : 0), pos.y + (i == 1 ? -10 : 0), pos.z);
        }

        for (int i = 0; i < allAnsSoSanh.Count; i++)
        {
            Vector3 pos = allAnsSoSanh[i].transform.position;
            // Undoes those offsets to get each button's slot in the row.
            pos = new Vector3(pos.x + (i == 0 ? 10 : i == 2 ? -10 : 0), pos.y + (i == 1 ? 10 : 0), pos.z);

            if (i <= 1)
            {
                LeanTween.move(allAnsSoSanh[i], pos, 0.5f);
            }
            else
            {
                LeanTween.move(allAnsSoSanh[i], pos, 0.7f);
            }
        }
    }

    void InitTrueFalse()
    {
        for (int i = 0; i < allAnsTrueFalse.Count; i++)
        {
            allAnsTrueFalse[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageDefault;
            // Options in one row, distXTrueFalse apart; even ones enter from the left and odd ones
            // from the right.
            Vector3 pos = new Vector3(firstPosTrueFalse.x + i * distXTrueFalse, firstPosTrueFalse.y, firstPosTrueFalse.z);
            allAnsTrueFalse[i].transform.position = pos;
        }

        for (int i = 0; i < allAnsTrueFalse.Count; i++)
        {
            Vector3 pos = allAnsTrueFalse[i].transform.position;
            allAnsTrueFalse[i].transform.position = new Vector3(pos.x + (i % 2 == 0 ? -10 : 10), pos.y, pos.z);
        }

        for (int i = 0; i < allAnsTrueFalse.Count; i++)
        {
            Vector3 pos = allAnsTrueFalse[i].transform.position;
            pos = new Vector3(pos.x + (i % 2 == 0 ? 10 : -10), pos.y, pos.z);

            if (i <= 1)
            {
                LeanTween.move(allAnsTrueFalse[i], pos, 0.5f);
            }
            else
            {
                LeanTween.move(allAnsTrueFalse[i], pos, 0.7f);
            }
        }
    }

    void InitKeyboard()
    {
        // Every key except the last three goes in rows of five and shows its own index as its
        // digit. With 13 keys, 0–4 fill the first row and 5–9 the second.
        for (int i = 0; i < allAnsKey.Count - 3; i++)
        {
            Vector3 pos = new Vector3(firstPosAnsKey.x + (i % 5) * distXKey, firstPosAnsKey.y - (i / 5) * distYKey, firstPosAnsKey.z);
            allAnsKey[i].transform.position = pos;
            allAnsKey[i].transform.GetChild(1).gameObject.GetComponent<TextMeshPro>().text = "" + i;
        }
        // The three extra keys sit one row below keys 9, 8 and 5 in that order, so the list needs
        // at least 13 entries.
        allAnsKey[10].transform.position = new Vector3(allAnsKey[9].transform.position.x, allAnsKey[9].transform.position.y - distYKey, allAnsKey[9].transform.position.z);
        allAnsKey[11].transform.position = new Vector3(allAnsKey[8].transform.position.x, allAnsKey[8].transform.position.y - distYKey, allAnsKey[8].transform.position.z);
        allAnsKey[12].transform.position = new Vector3(allAnsKey[5].transform.position.x, allAnsKey[5].transform.position.y - distYKey, allAnsKey[5].transform.position.z);

        for (int i = 0; i < allAnsKey.Count; i++)
        {
            // Indices 0–4 and 10 and up start 10 units left, and 5–9 start 10 units right, so the
            // first digit row and the extra keys enter from the left and the second row from the
            // right.
            allAnsKey[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageDefault;
            Vector3 pos = allAnsKey[i].transform.position;
            allAnsKey[i].transform.position = new Vector3(pos.x + (i <= 4 || i >= 10 ? -10 : 10), pos.y, pos.z);
        }

        for (int i = 0; i < allAnsKey.Count; i++)
        {
            Vector3 pos = allAnsKey[i].transform.position;
            pos = new Vector3(pos.x + (i <= 4 || i >= 10 ? 10 : -10), pos.y, pos.z);
            LeanTween.move(allAnsKey[i], pos, 0.5f);
        }
    }


    public void InitGameOver()
    {
        // Restarts from posPopup each time, so repeated game overs land in the same place wherever
        // the last slide ended.
        parGameOver.transform.position = posPopup;
        Vector3 pos = parGameOver.transform.position;
        pos.y -= 20;
        parGameOver.transform.position = pos;

        Vector3 posGo = parGameOver.transform.position;
        posGo.y += 20;
        // Slides back up to posPopup over 0.5 s.
        LeanTween.move(parGameOver, posGo, 0.5f);
    }
    
    public void InitAskWatchAds()
    {
        // Same slide as the game-over popup, offset 0.8 units to the right.
        parAskWatchAds.transform.position = new Vector3(posPopup.x + 0.8f, posPopup.y, posPopup.z);
        Vector3 pos = parAskWatchAds.transform.position;
        pos.y -= 20;
        parAskWatchAds.transform.position = pos;

        Vector3 posGo = parAskWatchAds.transform.position;
        posGo.y += 20;
        LeanTween.move(parAskWatchAds, posGo, 0.5f);
    }

    void LoadStateGame()
    {
        isDoiCauMoi = false;
        // Every case sets allDoKho[3], parAskWatchAds and parGameOver, so neither popup nor the
        // extra difficulty entry outlives its state.
        switch (curState)
        {
            case STATEGAME.SELECTLOAIGAME:
                InitAllTheLoai();   
                // Screens outside play call TimeManager.share.TatTime, while the play cases leave
                // the timer to other code.
                TimeManager.share.TatTime();
                btnBack.SetActive(false);
                UIManager.share.StateBatDau(true);
                parQuestion.SetActive(false);
                parViewCuuChuong.SetActive(false);
                stateStartGame.SetActive(true);
                statePlayGame.SetActive(false);
                parBtnStart.SetActive(true);
                parBtnDoKho.SetActive(false);
                allDoKho[3].SetActive(false);
                parAskWatchAds.SetActive(false);
                parGameOver.SetActive(false);
                break;

            case STATEGAME.SELECTDOKHO:
                InitAllDoKho();
                // Entering this screen resets score and number range, so Back from play or from
                // game over starts the next run at zero.
                ResetGamePlay();
                TimeManager.share.TatTime();
                UIManager.share.StateBatDau(false);
                parQuestion.SetActive(false);
                btnBack.SetActive(true);
                parViewCuuChuong.SetActive(false);
                stateStartGame.SetActive(true);
                statePlayGame.SetActive(false);
                parBtnDoKho.SetActive(true);
                parBtnStart.SetActive(false);
                allDoKho[3].SetActive(false);
                parAskWatchAds.SetActive(false);
                parGameOver.SetActive(false);
                if(typeGame == LOAIGAME.MULTIPLICATIONTABLE)
                {
                    allDoKho[3].SetActive(true);
                }
                break;

            // Play cases share one pattern: lay out their answer buttons, show parQuestion and the
            // single answer panel in use, hide the others, then have Question build the question.
            // CUUCHUONG reuses the four-answer layout.
            case STATEGAME.QUICKMATH:
                InitAnsFour();
                UIManager.share.StateBatDau(false);
                parQuestion.SetActive(true);
                btnBack.SetActive(true);
                stateStartGame.SetActive(false);
                statePlayGame.SetActive(true);
                parAnsFour.SetActive(true);
                parKeyInput.SetActive(false);
                parSoSanh.SetActive(false);
                parTrueFalse.SetActive(false);
                allDoKho[3].SetActive(false);
                parAskWatchAds.SetActive(false);
                parGameOver.SetActive(false);
                Question.share.CreateQuickMath();
                break;

            case STATEGAME.TRUEFALSE:
                InitTrueFalse();
                UIManager.share.StateBatDau(false);
                parQuestion.SetActive(true);
                btnBack.SetActive(true);
                stateStartGame.SetActive(false);
                statePlayGame.SetActive(true);
                parAnsFour.SetActive(false);
                parKeyInput.SetActive(false);
                parSoSanh.SetActive(false);
                parTrueFalse.SetActive(true);
                allDoKho[3].SetActive(false);
                parAskWatchAds.SetActive(false);
                parGameOver.SetActive(false);
                Question.share.CreateTrueFalse();
                break;

            case STATEGAME.CUUCHUONG:
                InitAnsFour();
                UIManager.share.StateBatDau(false);
                parQuestion.SetActive(true);
                btnBack.SetActive(true);
                stateStartGame.SetActive(false);
                statePlayGame.SetActive(true);
                parAnsFour.SetActive(true);
                parKeyInput.SetActive(false);
                parSoSanh.SetActive(false);
                parTrueFalse.SetActive(false);
                allDoKho[3].SetActive(false);
                parAskWatchAds.SetActive(false);
                parGameOver.SetActive(false);
                Question.share.CreateBangCuuChuong();
                break;

            case STATEGAME.BALANCE:
                InitAnsSoSanh();
                UIManager.share.StateBatDau(false);
                parQuestion.SetActive(true);
                btnBack.SetActive(true);
                stateStartGame.SetActive(false);
                statePlayGame.SetActive(true);
                parAnsFour.SetActive(false);
                parKeyInput.SetActive(false);
                parSoSanh.SetActive(true);
                parTrueFalse.SetActive(false);
                allDoKho[3].SetActive(false);
                parAskWatchAds.SetActive(false);
                parGameOver.SetActive(false);
                Question.share.CreateSoSanh();
                break;

            case STATEGAME.INPUTMATH:
                InitKeyboard();
                UIManager.share.StateBatDau(false);
                parQuestion.SetActive(true);
                btnBack.SetActive(true);
                stateStartGame.SetActive(false);
                statePlayGame.SetActive(true);
                parAnsFour.SetActive(false);
                parKeyInput.SetActive(true);
                parSoSanh.SetActive(false);
                parTrueFalse.SetActive(false);
                allDoKho[3].SetActive(false);
                parAskWatchAds.SetActive(false);
                parGameOver.SetActive(false);
                Question.share.CreateInputMath();
                break;

            case STATEGAME.VIEWCUUCHUONG:
                TimeManager.share.TatTime();
                UIManager.share.StateBatDau(false);
                parQuestion.SetActive(false);
                btnBack.SetActive(true);
                stateStartGame.SetActive(true);
                parBtnStart.SetActive(false);
                parBtnDoKho.SetActive(false);
                parViewCuuChuong.SetActive(true);
                statePlayGame.SetActive(false);
                parAnsFour.SetActive(false);
                parKeyInput.SetActive(true);
                parSoSanh.SetActive(false);
                parTrueFalse.SetActive(false);
                allDoKho[3].SetActive(false);
                parAskWatchAds.SetActive(false);
                parGameOver.SetActive(false);
                // Opens the table view at 1 with the timer stopped.
                BangCuuChuong.share.ShowBangCuuChuong(1);
                break;

            case STATEGAME.GAMEOVER:
                InitGameOver();
                TimeManager.share.TatTime();
                UIManager.share.StateBatDau(false);
                btnBack.SetActive(true);
                parQuestion.SetActive(false);
                stateStartGame.SetActive(false);
                statePlayGame.SetActive(true);
                parBtnStart.SetActive(false);
                parBtnDoKho.SetActive(false);
                parViewCuuChuong.SetActive(false);
                parAnsFour.SetActive(false);
                parKeyInput.SetActive(false);
                parSoSanh.SetActive(false);
                parTrueFalse.SetActive(false);
                allDoKho[3].SetActive(false);
                parGameOver.SetActive(true);
                parAskWatchAds.SetActive(false);
                // Finds the child by the exact name "txtDislayScore" each time, so renaming it in
                // the scene breaks this line.
                parGameOver.transform.Find("txtDislayScore").GetComponent<TextMeshPro>().text = "" + curScore;
                break;

            case STATEGAME.ASKWATCHADS:
                // Same panel set as game over but shows the ads prompt; curScore is not touched,
                // so TiepTucGame can continue the run.
                InitAskWatchAds();
                TimeManager.share.TatTime();
                UIManager.share.StateBatDau(false);
                btnBack.SetActive(true);
                parQuestion.SetActive(false);
                stateStartGame.SetActive(false);
                statePlayGame.SetActive(true);
                parBtnStart.SetActive(false);
                parBtnDoKho.SetActive(false);
                parViewCuuChuong.SetActive(false);
                parAnsFour.SetActive(false);
                parKeyInput.SetActive(false);
                parSoSanh.SetActive(false);
                parTrueFalse.SetActive(false);
                allDoKho[3].SetActive(false);
                parGameOver.SetActive(false);
                parAskWatchAds.SetActive(true);
                break;

        }
    }
    /// <summary>
    /// Reads doKho and typeGame, so call it after both are set. The switch has no default, so VIEW
    /// or any other value leaves maxTime as it was.
    /// </summary>
    public void InitGamePlay()
    {
        switch (doKho)
        {
            case DOKHOGAME.EASY:
                maxTime = 15;
                break;
            case DOKHOGAME.HARD:
                maxTime = 5;
                break;
            case DOKHOGAME.TRAIN:
                // TRAIN uses -1 as the time limit: untimed, and Input Math adds nothing to it.
                maxTime = -1;
                break;
        }       

        // Input Math HARD gets 5 + 10 = 15 and EASY 15 + 10 = 25. ALLCATEGORIES gets no bonus even
        // when its random state is Input Math, since only typeGame is checked.
        if(typeGame == LOAIGAME.INPUTMATH && maxTime != -1)
        {
            maxTime += 10;
        }
    }

    /// <summary>
    /// Called on the difficulty screen and on retry, but not when play resumes through TiepTucGame.
    /// </summary>
    public void ResetGamePlay()
    {
        maxNum = 5;
        minNum = 1;
        curScore = 0;
        txtScore.text = "SCORE:0";
    }

    STATEGAME GetState()
    {
        // ALLCATEGORIES and any unlisted category reach the default branch. It draws an integer
        // from 3 to 7, because Unity's int Random.Range excludes the maximum, and casts it to
        // STATEGAME, so the enum's order decides which states can appear.
        STATEGAME type = STATEGAME.NONE;
        switch (typeGame)
        {
            case LOAIGAME.QUICKMATHEMATIC:
                type = STATEGAME.QUICKMATH;
                break;
            case LOAIGAME.TRUEFALSE:
                type = STATEGAME.TRUEFALSE;
                break;
            case LOAIGAME.MULTIPLICATIONTABLE:
                type = STATEGAME.CUUCHUONG;
                break;
            case LOAIGAME.BALANCE:
                type = STATEGAME.BALANCE;
                break;
            case LOAIGAME.INPUTMATH:
                type = STATEGAME.INPUTMATH;
                break;
            default:
                type = (STATEGAME)UnityEngine.Random.Range(3, 8);
                break;
        }       

        return type;
    }

    // Update is called once per frame
    void Update()
    {
        //Nhấn Space là quay về màn chọn thể loại
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Returns to categories from any state; the score is cleared later, when the
            // difficulty screen loads.
            curState = STATEGAME.SELECTLOAIGAME;
            LoadStateGame();
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Converts the click to world space and takes the 2D collider under it; where
            // colliders overlap, only one is returned, and the tag decides the branch.
            Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if(hit != null)
            {
                if(hit.tag == StringManager.tagTheLoaiGame)
                {
                    AudioManager.share.Click();
                    typeGame = hit.GetComponent<BtnManager>().btn;
                    curState = STATEGAME.SELECTDOKHO;
                    LoadStateGame();
                }
                else if(hit.tag == StringManager.tagDoKhoGame)
                {
                    // VIEW opens the table without touching doKho or maxTime.
                    if(hit.GetComponent<BtnManager>().kho == DOKHOGAME.VIEW)
                    {
                        AudioManager.share.Click();
                        curState = STATEGAME.VIEWCUUCHUONG;
                        LoadStateGame();
                    }
                    else
                    {
                        AudioManager.share.Click();
                        // Order matters: InitGamePlay reads doKho, and LoadStateGame shows the
                        // state GetState returns.
                        doKho = hit.GetComponent<BtnManager>().kho;
                        curState = GetState();
                        InitGamePlay();
                        LoadStateGame();
                    }
                }
                else if(hit.tag == StringManager.tagCauTraLoi)
                {
                    // Answer.status decides the outcome; a status other than TRUE or FALSE does
                    // nothing.
                    if(hit.GetComponent<Answer>().status == RESULT.TRUE && !isDoiCauMoi)
                    {
                        AudioManager.share.Correct();
                        curScore++;
                        txtScore.text = "SCORE:" + curScore;
                        Instantiate(effectGood, posInsEffect, Quaternion.identity);
                        hit.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageGreen;
                        // Called after every right answer with the running total, not only when
                        // the run ends.
                        ScoreManager.share.SetScoreFromLOAIGAME(typeGame, doKho, curScore);
                        AdsData.share.CheckRequest();
                        // Waits for the green feedback before building the next question; the right
                        // answer scores once, while a wrong one during the wait still ends the round.
                        StartCoroutine(DelayLoadState());
                    }
                    else if(hit.GetComponent<Answer>().status == RESULT.FALSE)
                    {
                        AudioManager.share.Wrong();
                        Instantiate(effectBad, posInsEffect, Quaternion.identity);
                        // ShowCorrectAns chooses its button list from curState, so it must run
                        // before curState is replaced below.
                        ShowCorrectAns();
                        hit.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageRed;     
                        // CanAds chooses the ads prompt over game over; LoadStateGame follows in
                        // both cases.
                        if (AdsData.share.CanAds())
                        {
                            curState = STATEGAME.ASKWATCHADS;
                        }
                        else
                        {
                            curState = STATEGAME.GAMEOVER;
                        }
                        LoadStateGame();
                    }
                }
                else if(hit.tag == StringManager.tagKeyboard)
                {
                    // Delete, Clear and digit keys flash yellow and return to default after 0.3 s
                    // through DelayColor.
                    if (hit.GetComponent<Answer>().kieuKey == KEYINPUT.DELETE)
                    {
                        AudioManager.share.Click();
                        Question.share.nhanDelete();
                        hit.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageYellow;
                        StartCoroutine(DelayColor(hit.gameObject));
                    }
                    else if(hit.GetComponent<Answer>().kieuKey == KEYINPUT.CLEAR)
                    {
                        AudioManager.share.Click();
                        Question.share.nhanClearNum();
                        hit.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageYellow;
                        StartCoroutine(DelayColor(hit.gameObject));
                    }
                    else if(hit.GetComponent<Answer>().kieuKey == KEYINPUT.SUBMIT)
                    {
                        hit.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageYellow;
                        // During the wait after a right entry both branches are skipped, so Submit
                        // does nothing until the next question loads.
                        if (Question.share.CheckInputMathOk() && !isDoiCauMoi)
                        {
                            AudioManager.share.Correct();
                            curScore++;
                            txtScore.text = "SCORE:" + curScore;
                            Instantiate(effectGood, posInsEffect, Quaternion.identity);
                            ScoreManager.share.SetScoreFromLOAIGAME(typeGame, doKho, curScore); AdsData.share.CheckRequest();
                            StartCoroutine(DelayLoadState());
                        }
                        else if (!isDoiCauMoi)
                        {
                            AudioManager.share.Wrong();
                            Instantiate(effectBad, posInsEffect, Quaternion.identity);
                            if (AdsData.share.CanAds())
                            {
                                curState = STATEGAME.ASKWATCHADS;
                            }
                            else
                            {
                                curState = STATEGAME.GAMEOVER;
                            }
                            LoadStateGame();
                        }
                    }
                    else
                    {
                        AudioManager.share.Click();
                        // The enum value of kieuKey is passed as the digit, so each digit member's
                        // value must equal its digit.
                        Question.share.nhanNumKey((int)hit.GetComponent<Answer>().kieuKey);
                        hit.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageYellow;
                        StartCoroutine(DelayColor(hit.gameObject));
                    }
                    
                } 
                else if(hit.tag == StringManager.tagCuuChuong)
                {
                    AudioManager.share.Click();
                    // Only MOVELEFT and MOVERIGHT act; any other value just plays the click.
                    if(hit.GetComponent<BtnManager>().cuuChuong == BTNCUUCHUONG.MOVELEFT)
                    {
                        BangCuuChuong.share.nhanMoveLeft();
                    }
                    else if(hit.GetComponent<BtnManager>().cuuChuong == BTNCUUCHUONG.MOVERIGHT)
                    {
                        BangCuuChuong.share.nhanMoveRight();
                    }
                }
                else if(hit.tag == StringManager.tagBtnback)
                {
                    AudioManager.share.Click();
                    // Back goes from difficulty to categories and from every other state to
                    // difficulty, which resets the score.
                    if(curState == STATEGAME.SELECTDOKHO)
                    {
                        curState = STATEGAME.SELECTLOAIGAME;
                    }
                    else
                    {
                        curState = STATEGAME.SELECTDOKHO;
                    }
                    LoadStateGame();
                }
                else if(hit.tag == StringManager.tagBtnGameOver)
                {
                    AudioManager.share.Click();
                    // Retry resets score and range and replays the same category; maxTime keeps
                    // the value InitGamePlay set for the chosen difficulty.
                    ResetGamePlay();
                    curState = GetState();
                    LoadStateGame();
                }
                else if(hit.tag == StringManager.tagBtnWatchAds)
                {
                    AudioManager.share.Click();
                    // XEMADS calls ShowAds and leaves the state as is; any other value declines
                    // and goes to game over.
                    if(hit.GetComponent<BtnManager>().chucNangBtn == BTNWATCHADS.XEMADS)
                    {
                        AdsData.share.ShowAds();
                    }
                    else
                    {
                        curState = STATEGAME.GAMEOVER;
                        LoadStateGame();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resumes play in the current category with curScore kept; for ALLCATEGORIES, GetState draws a
    /// new random state.
    /// </summary>
    public void TiepTucGame()
    {
        curState = GetState();
        LoadStateGame();
    }

    /// <summary>
    /// Reopens the ads prompt, and LoadStateGame replays its slide-in.
    /// </summary>
    public void WorkWatchAds()
    {
        curState = STATEGAME.ASKWATCHADS;
        LoadStateGame();
    }

    IEnumerator DelayColor(GameObject obj)
    {
        // Each press schedules its own reset, so rapid presses all end on the default sprite.
        yield return new WaitForSeconds(0.3f);
        obj.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageDefault;
    }

    IEnumerator DelayLoadState()
    {
        // Set before the wait so answers tapped during the 0.5 s do not score.
        isDoiCauMoi = true;
        yield return new WaitForSeconds(0.5f);
        // Back, Space, the clock or a wrong answer loaded another state meanwhile: it stays.
        if (!isDoiCauMoi) yield break;
        // ALLCATEGORIES draws a fresh state from the same 3–7 range for every question, while
        // other categories reload curState and so rebuild the same kind of question.
        if(typeGame == LOAIGAME.ALLCATEGORIES)
        {
            curState = (STATEGAME)UnityEngine.Random.Range(3, 8);
        }
        LoadStateGame();
    }

    void ShowCorrectAns()
    {
        // Picks the list from curState: BALANCE and TRUEFALSE have their own lists, and every
        // other state uses the four-answer list. Only the first TRUE entry turns green.
        if(curState == STATEGAME.BALANCE)
        {
            for(int i = 0; i < allAnsSoSanh.Count; i++)
            {
                if(allAnsSoSanh[i].GetComponent<Answer>().status == RESULT.TRUE)
                {
                    allAnsSoSanh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageGreen;
                    break;
                }
            }
        }
        else if( curState == STATEGAME.TRUEFALSE)
        {
            for(int i = 0; i < allAnsTrueFalse.Count; i++)
            {
                if(allAnsTrueFalse[i].GetComponent<Answer>().status == RESULT.TRUE)
                {
                    allAnsTrueFalse[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageGreen;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < allAnsFour.Count; i++)
            {
                if (allAnsFour[i].GetComponent<Answer>().status == RESULT.TRUE)
                {
                    allAnsFour[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imageGreen;
                    break;
                }
            }
        }                
    }
}
