/*
 * Shared constants: tags used to find scene objects, the open and close highlight markup that
 * wraps the active input slot, and the PlayerPrefs keys for best scores. There is one key per game
 * type and difficulty, and ScoreManager.GetKey selects among them.
 */
using UnityEngine;

public class StringManager : MonoBehaviour
{
    public const string tagTheLoaiGame = "TheLoaiGame";
    public const string tagDoKhoGame = "DoKhoGame";
    public const string tagCauTraLoi = "CauTraLoi";
    /// <summary>
    /// The highlight markup that Question.SetHighligh writes.
    /// </summary>
    public const string openMask = "<mark=#0B9F1840>";
    /// <summary>
    /// Closes the highlight tag opened by openMask, so the two must be used as a pair.
    /// </summary>
    public const string closeMask = "</mark>";
    public const string tagKeyboard = "KeyboardInput";
    public const string tagCuuChuong = "XemBangCuuchuong";

    public const string tagBtnback = "nutBack";
    public const string tagBtnGameOver = "btnInGameOver";
    public const string tagBtnWatchAds = "btnInWatchAds";

    /// <summary>
    /// Each key's value equals its name, so renaming a value orphans scores already saved under the
    /// old key.
    /// </summary>
    public const string QuickMathEasy = "QuickMathEasy";
    public const string QuickMathHard = "QuickMathHard";
    public const string QuickMathTrain = "QuickMathTrain";

    public const string TrueFalseEasy = "TrueFalseEasy";
    public const string TrueFalseHard = "TrueFalseHard";
    public const string TrueFalseTrain = "TrueFalseTrain";

    public const string BangCuuChuongEasy = "BangCuuChuongEasy";
    public const string BangCuuChuongHard = "BangCuuChuongHard";
    public const string BangCuuChuongTrain = "BangCuuChuongTrain";

    public const string SoSanhEasy = "SoSanhEasy";
    public const string SoSanhHard = "SoSanhHard";
    public const string SoSanhTrain = "SoSanhTrain";

    public const string NhapSoEasy = "NhapSoEasy";
    public const string NhapSoHard = "NhapSoHard";
    public const string NhapSoTrain = "NhapSoTrain";

    public const string AllTheLoaiEasy = "AllTheLoaiEasy";
    public const string AllTheLoaiHard = "AllTheLoaiHard";
    public const string AllTheLoaiTrain = "AllTheLoaiTrain";
}
