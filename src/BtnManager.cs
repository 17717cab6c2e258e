using UnityEngine;

/// <summary>
/// What a menu button stands for, read by GameManager.Update from the tapped collider.
/// </summary>
public class BtnManager : MonoBehaviour
{
    public LOAIGAME btn;
    public DOKHOGAME kho;
    public BTNCUUCHUONG cuuChuong;
    public BTNWATCHADS chucNangBtn;
}
