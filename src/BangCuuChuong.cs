using TMPro;
using UnityEngine;

/// <summary>
/// The multiplication table of curNum, "n x 1 = n" down to "n x 10 = 10n"; the arrows step curNum
/// within 1 to 10.
/// </summary>
public class BangCuuChuong : MonoBehaviour
{
    public static BangCuuChuong share;
    public TextMeshPro txtBangCuuChuong;
    public int curNum;
    private void Awake()
    {
        share = this;
    }
    public void ShowBangCuuChuong(int num)
    {
        curNum = num;
        string str = string.Empty;
        for (int i = 1; i <= 10; i++)
        {
            str += num + " x " + i + " = " + num * i + (i < 10 ? "\n" : string.Empty);
        }
        txtBangCuuChuong.text = str;
    }
    public void nhanMoveLeft()
    {
        if (curNum > 1)
        {
            ShowBangCuuChuong(curNum - 1);
        }
    }
    public void nhanMoveRight()
    {
        if (curNum < 10)
        {
            ShowBangCuuChuong(curNum + 1);
        }
    }
}
