public enum LOAIGAME
{
    QUICKMATHEMATIC,
    TRUEFALSE,
    MULTIPLICATIONTABLE,
    BALANCE,
    INPUTMATH,
    ALLCATEGORIES
}

public enum DOKHOGAME
{
    EASY,
    HARD,
    TRAIN,
    VIEW
}

/// <summary>
/// The five play states must stay at 3 to 7: GetState and DelayLoadState draw Random.Range(3, 8).
/// </summary>
public enum STATEGAME
{
    NONE,
    SELECTLOAIGAME,
    SELECTDOKHO,
    QUICKMATH,
    TRUEFALSE,
    CUUCHUONG,
    BALANCE,
    INPUTMATH,
    VIEWCUUCHUONG,
    GAMEOVER,
    ASKWATCHADS
}

public enum RESULT
{
    TRUE,
    FALSE
}

/// <summary>
/// Digit keys carry their own digit as value, which nhanNumKey receives.
/// </summary>
public enum KEYINPUT
{
    KEY0,
    KEY1,
    KEY2,
    KEY3,
    KEY4,
    KEY5,
    KEY6,
    KEY7,
    KEY8,
    KEY9,
    DELETE,
    CLEAR,
    SUBMIT
}

public enum BTNCUUCHUONG
{
    MOVELEFT,
    MOVERIGHT
}

public enum BTNWATCHADS
{
    XEMADS,
    KHONGXEM
}

public enum TYPESOUND
{
    TURNON,
    TURNOFF
}
