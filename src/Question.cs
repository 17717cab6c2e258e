/*
 * Builds one arithmetic prompt at a time and shows it in the first child's text component. Each
 * Create method gets the operand range from InitQuestion and picks operands and an operator. It
 * then writes strQuestion and calls WorkEffectShowQuestion, which starts the countdown unless
 * GameManager.maxTime is -1 and runs the typing reveal. Multiple-choice modes write answer
 * statuses and labels onto GameManager's answer objects. The input mode keeps a run of sl '?'
 * slots starting at posStart, which the keypad methods fill, clear and erase. CheckInputMathOk
 * then compares those slots with res.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class Question : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one other scripts reach.
    /// </summary>
    public static Question share;

    /// <summary>
    /// Terms of the last equation as shown. For subtraction and division they are rearranged so
    /// that a holds the sum or product.
    /// </summary>
    public int a, b, c;
    /// <summary>
    /// Which term is hidden: 0 hides a, 1 hides b, 2 hides c.
    /// </summary>
    public int che;
    /// <summary>
    /// Hidden value that CheckInputMathOk compares against; only CreateInputMath sets it.
    /// </summary>
    public int res;
    /// <summary>
    /// Operator code: 0 add, 1 subtract, 2 multiply, 3 divide.
    /// </summary>
    public int toanTu;
    /// <summary>
    /// Inclusive operand range, recomputed by InitQuestion before each question.
    /// </summary>
    public int minLeft;
    public int maxRight;
    private TMP_Text txtQuestion;
    public string strQuestion = string.Empty;
    /// <summary>
    /// posStart is the index of the first '?' slot in input mode, and curPos is the slot currently
    /// highlighted.
    /// </summary>
    public int posStart, curPos;
    /// <summary>
    /// Digit count of the hidden answer, which is also the number of '?' slots.
    /// </summary>
    public int sl;
    private string phepChia = "÷";
    /// <summary>
    /// Caches the first child's text component, so the prompt text must stay at child index 0.
    /// </summary>
    private void Awake()
    {
        share = this;
        txtQuestion = transform.GetChild(0).GetComponent<TMP_Text>();
    }
    /// <summary>
    /// Shows strQuestion with the character at id swapped for rep wrapped in StringManager.openMask
    /// and closeMask. Only the displayed text changes and strQuestion is left as is. id must be a
    /// valid index into strQuestion.
    /// </summary>
    public void SetHighligh(int id, string rep)
    {
        string str = strQuestion.Substring(0, id) + StringManager.openMask + rep + StringManager.closeMask + strQuestion.Substring(id + 1);
        transform.GetChild(0).GetComponent<TextMeshPro>().text = str;
    }
    /// <summary>
    /// Typing reveal that raises maxVisibleCharacters by one every 0.05 s. Once every character is
    /// visible it waits 1 s, reassigns the full text and waits 1 s more. For a 6-character prompt
    /// the visible count runs 0 to 6 over 7 steps, and the pauses happen on the last step.
    /// </summary>
    IEnumerator XuatTungChar()
    {
        int totalVisibleCharacters = strQuestion.Length;  // Get # of Chars in Text #.                             
        int counter = 0;
        int visibleCount = 0;
        // The loop runs Length+1 times, so counter never reaches the modulus and visibleCount
        // always equals i.
        for (int i = 0; i < totalVisibleCharacters + 1; i++)
        {
            // How many characters should TextMeshPro display?                            
            visibleCount = counter % (totalVisibleCharacters + 1);
            txtQuestion.maxVisibleCharacters = visibleCount;
            // Check if Typing of current Text is Complete                            
            if (visibleCount >= totalVisibleCharacters)
            {
                yield return new WaitForSeconds(1.0f);
                txtQuestion.text = strQuestion;
                yield return new WaitForSeconds(1.0f);
            }
            counter += 1;
            yield return new WaitForSeconds(0.05f);
        }
    }
    /// <summary>
    /// Assigns the full text first so the reveal has characters to unhide. Coroutines already
    /// running are not stopped here.
    /// </summary>
    public void WorkEffectShowQuestion()
    {
        txtQuestion.text = strQuestion;
        if(GameManager.share.maxTime != -1)
        {
            TimeManager.share.InitTime();
        }
        StartCoroutine(XuatTungChar());
    }
    /// <summary>
    /// Writes the pressed digit into slot curPos and moves the highlight on while slots remain.
    /// next counts the slots filled so far, including this one. With posStart 3 and sl 2, the first
    /// key gives next 1 and curPos moves to 4. The second key gives next 2, curPos stays at 4 and
    /// the digit itself is highlighted, so later keys overwrite slot 4.
    /// </summary>
    public void nhanNumKey(int num)
    {
        // Stops here when the cursor is past the end of the prompt, since Substring(curPos+1)
        // would be out of range.
        if (curPos == strQuestion.Length) return;
        if(curPos!= strQuestion.Length)
        {
            string str = strQuestion.Substring(0, curPos) + num + strQuestion.Substring(curPos+1);
            transform.GetChild(0).GetComponent<TextMeshPro>().text = str;
            strQuestion = str;
        }
        int next = curPos - posStart + 1;
        if (next < sl)
        {
            curPos++;
            SetHighligh(curPos, "?");
        }
        else
        {
            SetHighligh(curPos, string.Empty + strQuestion[curPos]);
        }

    }
    /// <summary>
    /// Returns numChar question marks; 0 or a negative count gives an empty string.
    /// </summary>
    string GetHoiCham(int numChar)
    {
        string str = string.Empty;
        for(int i = 0; i < numChar; i++)
        {
            str += "?";
        }
        return str;
    }
    /// <summary>
    /// Resets all sl slots to '?', writes the result back to strQuestion and returns the cursor to
    /// the first slot.
    /// </summary>
    public void nhanClearNum()
    {
        string str = strQuestion.Substring(0, posStart) + GetHoiCham(sl) + strQuestion.Substring(posStart + sl);
        transform.GetChild(0).GetComponent<TextMeshPro>().text = str;
        strQuestion = str;
        SetHighligh(posStart, "?");
        curPos = posStart;
    }
    /// <summary>
    /// Sets the current slot to '?' and steps the cursor back one, highlighting the digit there
    /// without clearing it. With slots "45" and curPos 4, slot 4 becomes '?' and curPos moves to 3
    /// with '4' highlighted. Nothing happens when the cursor is already on the first slot.
    /// </summary>
    public void nhanDelete()
    {
        if (curPos - posStart == 0) return;
        if (curPos == strQuestion.Length) return;
        if (curPos != strQuestion.Length)
        {
            string str = strQuestion.Substring(0, curPos) +"?" + strQuestion.Substring(curPos + 1);
            transform.GetChild(0).GetComponent<TextMeshPro>().text = str;
            strQuestion = str;
        }

        curPos--;
        SetHighligh(curPos, string.Empty + strQuestion[curPos]);
    }
    /// <summary>
    /// Counts decimal digits by repeated division by 10, and 0 counts as one digit. For example,
    /// 120 becomes 12, then 1, then 0, which gives 3.
    /// </summary>
    int CountDigit(int num)
    {
        if (num == 0) return 1;
        int curPos = 0;
        while (num != 0)
        {
            curPos++;
            num /= 10;
        }
        return curPos;
    }
    /// <summary>
    /// Hides one term as a run of '?' as long as its digit count, then places posStart and curPos
    /// on the first '?'. Subtraction and division reverse an addition or multiplication, so every
    /// answer is a whole number drawn from the same range.
    /// </summary>
    public void CreateInputMath()
    {
        strQuestion = string.Empty;
        InitQuestion();
        // The integer Range excludes its upper bound, so the operator is 0 to 3. The +1 on
        // maxRight makes the operand bound inclusive.
        toanTu = UnityEngine.Random.Range(0, 4);
         a = UnityEngine.Random.Range(minLeft, maxRight + 1);
         b = UnityEngine.Random.Range(minLeft, maxRight + 1);
        switch (toanTu)
        {
            // With a=12, b=5 and che=0, the prompt is "??+5=17", sl is 2 and res is 12.
            case 0:
                c = a + b;
                che = UnityEngine.Random.Range(0, 3);
                if (che == 0)
                {
                    res = a;
                    sl = CountDigit(a);
                    strQuestion = string.Empty + GetHoiCham(sl)+"+" + b +"=" + c;
                }
                else if(che == 1) {
                    res = b;
                    sl = CountDigit(b);
                    strQuestion = string.Empty + a + "+" + GetHoiCham(sl) +"=" + c;
                }
                else if (che == 2)
                {
                    res = c;
                    sl = CountDigit(c);
                    strQuestion = string.Empty + a + "+" + b  + "=" + GetHoiCham(sl);
                }
                break;
            // With a=3, b=4 the sum is 7. When rt is 0 the terms become a=7, b=3, c=4 and the
            // prompt reads "7-3=4", before one term is hidden.
            case 1:
                c = a + b;
                int rt = UnityEngine.Random.Range(0, 2);
                int tempc = c;
                int tempb, tempa;
                if (rt == 0)
                {
                    tempb = a;
                    tempa = b;
                    
                }
                else
                {
                    tempb = b;
                    tempa = a;
                }
                a = tempc;
                b = tempb;
                c = tempa;
                che = UnityEngine.Random.Range(0, 3);
                if (che == 0)
                {
                    res = a;
                    sl = CountDigit(a);
                    strQuestion = string.Empty + GetHoiCham(sl) +"-" + b +"=" + c;
                }
                else if (che == 1)
                {
                    res = b;
                    sl = CountDigit(b);
                    strQuestion = string.Empty + a + "-" + GetHoiCham(sl) +"=" + c;
                }
                else if (che == 2)
                {
                    res = c;
                    sl = CountDigit(c);
                    strQuestion = string.Empty + a + "-" + b + "=" + GetHoiCham(sl);
                }
                break;
            case 2:
                c = a * b;
                che = UnityEngine.Random.Range(0, 3);
                if (che == 0)
                {
                    res = a;
                    sl = CountDigit(a);
                    strQuestion = string.Empty + GetHoiCham(sl) + "x" + b  +"=" + c;
                }
                else if (che == 1)
                {
                    res = b;
                    sl = CountDigit(b);
                    strQuestion = string.Empty + a + "x" + GetHoiCham(sl) +"=" + c;
                }
                else if (che == 2)
                {
                    res = c;
                    sl = CountDigit(c);
                    strQuestion = string.Empty + a + "x" + b+ "=" + GetHoiCham(sl);
                }
                break;
            case 3:
                // Zero operands are raised to 1 so the divisor shown is never zero. With a=6, b=3
                // and rt=1 the prompt becomes 18÷3=6.
                if (a == 0) a++;
                if (b == 0) b++;
                c = a * b;
                int rt_2 = UnityEngine.Random.Range(0, 2);
                int tempc_2 = c;
                int tempb_2, tempa_2;
                if (rt_2 == 0)
                {
                    tempb_2 = a;
                    tempa_2 = b;

                }
                else
                {
                    tempb_2 = b;
                    tempa_2 = a;
                }
                a = tempc_2;
                b = tempb_2;
                c = tempa_2;
                che = UnityEngine.Random.Range(0, 3);
                if (che == 0)
                {
                    res = a;
                    sl = CountDigit(a);
                    strQuestion = string.Empty + GetHoiCham(sl) + phepChia + b +"=" + c;
                }
                else if (che == 1)
                {
                    res = b;
                    sl = CountDigit(b);
                    strQuestion = string.Empty + a + phepChia + GetHoiCham(sl) + "=" + c;
                }
                else if (che == 2)
                {
                    res = c;
                    sl = CountDigit(c);
                    strQuestion = string.Empty + a + phepChia + b + "=" + GetHoiCham(sl);
                }
                break;
        }
        // The '?' run is located after the prompt is built. With "7-3=?" the scan below sets
        // posStart and curPos to 4.
        WorkEffectShowQuestion();
        
        for(int i = 0; i < strQuestion.Length; i++)
        {
            if (strQuestion[i] == '?')
            {
                posStart = curPos = i;
                break;
            }
        }
        SetHighligh(curPos, "?");
    }
    /// <summary>
    /// Reads the sl slot characters as a decimal number and returns false if any of them is not a
    /// digit, such as an unfilled '?'. Slots "12" give 12, and the method returns true only when
    /// that equals res.
    /// </summary>
    public bool CheckInputMathOk()
    {
        int pos = 0;
        for (int i = posStart; i < posStart + sl; i++)
        {
            if(strQuestion[i] >= '0' && strQuestion[i] <= '9')
            {
                pos *= 10;
                pos += strQuestion[i] - '0';
            }
            else
            {
                return false;
            }
        }

        if (pos == res) return true;
        return false;
    }
    /// <summary>
    /// Widens the operand range as the score grows: the minimum rises by curScore/20 and the
    /// maximum by curScore/10. With a base range of 1 to 10 and a score of 45, the range becomes 3
    /// to 14.
    /// </summary>
    void InitQuestion()
    {
        minLeft = GameManager.share.minNum;
        maxRight = GameManager.share.maxNum;
        minLeft += GameManager.share.curScore / 20;
        maxRight += GameManager.share.curScore / 10;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Uses the same operand rules as CreateInputMath but hides the term behind a single '?'.
    /// CreateTaoNhieu is called after a, b, c and che hold their final values, because it reads
    /// them to build the four choices.
    /// </summary>
    public void CreateQuickMath()
    {
        InitQuestion();
        toanTu = UnityEngine.Random.Range(0, 4);
        a = UnityEngine.Random.Range(minLeft, maxRight + 1);
        b = UnityEngine.Random.Range(minLeft, maxRight + 1);
        string s = string.Empty;
        switch (toanTu)
        {
            case 0:
                c = a + b;
                che = UnityEngine.Random.Range(0, 3);
                s = string.Empty + (che == 0 ? "?" : string.Empty + a) + "+" + (che == 1 ? "?" : string.Empty + b) + "=" + (che == 2 ? "?" : string.Empty + c);
                CreateTaoNhieu();
                break;
            case 1:
                c = a + b;
                int rt = UnityEngine.Random.Range(0, 2);
                int tempc = c;
                int tempb, tempa;
                if(rt == 0)
                {
                    tempb = a; 
                    tempa = b;
                }
                else
                {
                    tempb = b; 
                    tempa = a;
                }
                a = tempc;
                b = tempb;
                c = tempa;
                che = UnityEngine.Random.Range(0, 3);
                s = string.Empty + (che == 0 ? "?" : string.Empty + a) + "-" + (che == 1 ? "?" : string.Empty + b) + "=" + (che == 2 ? "?" : string.Empty + c);
                CreateTaoNhieu();
                break;
            case 2:
                c = a * b;
                che = UnityEngine.Random.Range(0, 3);
                s = string.Empty + (che == 0 ? "?" : string.Empty + a) + "x" + (che == 1 ? "?" : string.Empty + b) + "=" + (che == 2 ? "?" : string.Empty + c);
                CreateTaoNhieu();
                break;
            case 3:
                if (a == 0) a++;
                if (b == 0) b++;
                c = a * b;
                int rt_2 = UnityEngine.Random.Range(0, 2);
                int tempc_2 = c;
                int tempb_2, tempa_2;
                if (rt_2 == 0)
                {
                    tempb_2 = a;
                    tempa_2 = b;

                }
                else
                {
                    tempb_2 = b;
                    tempa_2 = a;
                }
                a = tempc_2;
                b = tempb_2;
                c = tempa_2;
                che = UnityEngine.Random.Range(0, 3);
                s = string.Empty + (che == 0 ? "?" : string.Empty + a) + phepChia + (che == 1 ? "?" : string.Empty + b) + "=" + (che == 2 ? "?" : string.Empty + c);
                CreateTaoNhieu();
                break;
        }
        strQuestion = s;
        
        WorkEffectShowQuestion();
    }
    /// <summary>
    /// Shows "a?b" and marks exactly one of the three comparison answers true: index 0 for greater,
    /// 1 for equal and 2 for less.
    /// </summary>
    public void CreateSoSanh()
    {
        InitQuestion();
        string s = string.Empty;
        a = UnityEngine.Random.Range(minLeft, maxRight + 1);
        b = UnityEngine.Random.Range(minLeft, maxRight + 1);
        s = string.Empty + a + "?" + b;
        GameManager.share.allAnsSoSanh[0].GetComponent<Answer>().status = (a > b) ? RESULT.TRUE : RESULT.FALSE;
        GameManager.share.allAnsSoSanh[1].GetComponent<Answer>().status = (a == b) ? RESULT.TRUE : RESULT.FALSE;
        GameManager.share.allAnsSoSanh[2].GetComponent<Answer>().status = (a < b) ? RESULT.TRUE : RESULT.FALSE;
        strQuestion = s;
        WorkEffectShowQuestion();
    }
    /// <summary>
    /// Builds a correct equation, then when odd is 0 adds 1 to 5 to one term so it becomes false.
    /// Answer 0 is true only when the equation was left correct, and answer 1 only when it was
    /// changed. Subtraction and division always use the first drawn operand as b.
    /// </summary>
    public void CreateTrueFalse()
    {
        InitQuestion();
        string s = string.Empty;
        a = UnityEngine.Random.Range(minLeft, maxRight + 1);
        b = UnityEngine.Random.Range(minLeft, maxRight + 1);
        int toantu = UnityEngine.Random.Range(0, 4);
        
        switch (toantu)
        {
            case 0:
                c = a + b;
                break;
            case 1:
                c = a + b;
                int tempc = c;
                int tempb, tempa;
                    tempb = a;
                    tempa = b;

                a = tempc;
                b = tempb;
                c = tempa;
                break;
            case 2:
                c = a * b;
                break;
            case 3:
                if (a == 0) a++;
                if (b == 0) b++;
                c = a * b;
                 tempc = c;
                 tempb = a;
                 tempa = b;

                a = tempc;
                b = tempb;
                c = tempa;
                break;
        }
        // Range(1, 6) gives 1 to 5, so the changed term always differs from the correct one.
        int odd = UnityEngine.Random.Range(0, 2);
        if (odd == 0)
        {
            int randomres = UnityEngine.Random.Range(0, 3);
            if (randomres == 0) a += UnityEngine.Random.Range(1, 6);
            else if (randomres == 1) b += UnityEngine.Random.Range(1, 6);
            else if (randomres == 2) c += UnityEngine.Random.Range(1, 6);
            
        }
        s = string.Empty + a + (toantu == 0 ? "+" : (toantu == 1 ? "-" : (toantu == 2 ? "x" : phepChia))) + b + "=" + c;
        GameManager.share.allAnsTrueFalse[0].GetComponent<Answer>().status = 
            (odd == 1) ? RESULT.TRUE : RESULT.FALSE;
        GameManager.share.allAnsTrueFalse[1].GetComponent<Answer>().status = (odd == 0) ? RESULT.TRUE : RESULT.FALSE;
        strQuestion = s;
        WorkEffectShowQuestion();
    }
    /// <summary>
    /// Uses a fixed 1 to 10 times table and skips InitQuestion, so the score does not widen its
    /// range.
    /// </summary>
    public void CreateBangCuuChuong()
    {
        a = UnityEngine.Random.Range(1, 11);
        b = UnityEngine.Random.Range(1, 11);
        c = a * b;
        string s = string.Empty;
        che = UnityEngine.Random.Range(0, 3);
        s = string.Empty + (che == 0 ? "?" : string.Empty + a) + "x" + (che == 1 ? "?" : string.Empty + b) + "=" + (che == 2 ? "?" : string.Empty + c);
        CreateTaoNhieu();
        strQuestion = s;
        WorkEffectShowQuestion();
    }
    /// <summary>
    /// Fills the four answer objects. The hidden term v is the correct value, and the wrong values
    /// come from v-5 to v+5, clipped at 0, with v itself left out, since maxCheck-5 equals v. For
    /// v=3 the wrong pool is 0,1,2,4,5,6,7,8. For any v of 0 or more the pool holds at least five
    /// values, enough for three distinct wrong answers.
    /// </summary>
    void CreateTaoNhieu()
    {
        int maxCheck = (che == 0) ? a + 5 : ((che == 1) ? b + 5 : c + 5);
        int minCheck = (che == 0) ? a - 5 : ((che == 1) ? b - 5 : c - 5);
        if (minCheck < 0) minCheck = 0;
        List<int> lstInfo = new List<int>();
        for (int i = minCheck; i <= maxCheck; i++)
        {
            if (i != maxCheck - 5) lstInfo.Add(i);
        }
        List<int> lstDk = new List<int>();
        for(int i = 0; i < 4; i++)
        {
            lstDk.Add(i);
        }
        for(int i = 0; i < 4; i++)
        {
            // lstDk holds the answer slots not yet used, so each slot gets exactly one value. Pass
            // 0 puts the correct value in a random slot.
            int vitriDapan = UnityEngine.Random.Range(0, lstDk.Count);
            int id_lstInfo = UnityEngine.Random.Range(0, lstInfo.Count);
            GameManager.share.allAnsFour[lstDk[vitriDapan]].GetComponent<Answer>().status = 
                (i == 0) ? RESULT.TRUE : RESULT.FALSE;
            GameManager.share.allAnsFour[lstDk[vitriDapan]].transform.GetChild(1)
                .GetComponent<TextMeshPro>().text = string.Empty + ((i == 0) ? maxCheck - 5 : lstInfo[id_lstInfo]);
            lstDk.RemoveAt(vitriDapan);
            // The correct value is not in lstInfo, so only the picked wrong values are removed,
            // which keeps them distinct.
            if(i!=0) lstInfo.RemoveAt(id_lstInfo);
        }
    }

    void Update()
    {
        
    }
}
