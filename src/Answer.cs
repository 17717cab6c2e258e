using UnityEngine;

/// <summary>
/// An answer button's status, set by Question for each question, or a keypad key's kind.
/// </summary>
public class Answer : MonoBehaviour
{
    public RESULT status;
    public KEYINPUT kieuKey;
}
