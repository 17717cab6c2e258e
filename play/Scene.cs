/*
 * Load empties the engine, creates each object through the small factories at the end of the class
 * (Obj, Text, Btn, Ans, UiBtn, Sprite, Prefab) and hands them to the fields of GameManager,
 * DogManager, UIManager and the other behaviours. It then wakes the scene with Engine.Begin and
 * plays one second. Click and Space each feed one frame of input to Engine.Step and then run the
 * rest of that second, so a tap or press that goes through advances game time by exactly one
 * second. Show walks the same Engine.objects list that Find and Click search. Sprites are shared
 * through a static name cache that Load does not clear.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the game: builds its scene in code as the editor's scene holds it (objects,
/// components, tags, colliders, inspector values, blank placeholder sprites) on a 1080x1920 portrait
/// screen, runs the engine's loop, taps and presses for the player and prints what the screen shows.
/// </summary>
public static class Scene
{
    /// <summary>
    /// One Sprite per name, so every object that asks for "imageDefault" gets the same instance.
    /// The cache outlives Engine.Reset, so a second Load reuses the sprites built by the first.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    /// <summary>Builds the scene, wakes it and plays its first second.</summary>
    public static void Load()
    {
        // This must come first: it clears Engine.objects and the PlayerPrefs cache, so every
        // object created below joins a fresh scene and saved values are read again from the file.
        Engine.Reset();
        // The screen size sets the camera's aspect. With orthographic size 5, half the visible
        // width is 5 * 1080 / 1920 = 2.8125 world units, against a half height of 5.
        Screen.width = 1080;
        Screen.height = 1920;

        GameObject camera = Obj("MainCamera", null, 0f, 0f);
        // Camera.main looks for an active object with this tag, and both Click and Engine.Step map
        // points through it. Without the tag, Camera.main is null.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        camera.AddComponent<ScreenResolution>();
        GameObject background = Obj("Background", null, 0f, 0f);
        background.AddComponent<SpriteRenderer>().sprite = Sprite("bg");
        background.AddComponent<ScaleBG>();

        // Before Engine.Begin, AddComponent wakes nothing, so each field assigned below is in
        // place by the time these behaviours' Awake and Start run.
        GameManager game = Obj("GameManager", null, 0f, 0f).AddComponent<GameManager>();
        Obj("ScoreManager", null, 0f, 0f).AddComponent<ScoreManager>();
        GameObject audio = Obj("AudioManager", null, 0f, 0f);
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        audioManager.audioSource = audio.AddComponent<AudioSource>();
        audioManager.soundClick = new AudioClip { name = "click" };
        audioManager.soundCorrect = new AudioClip { name = "correct" };
        audioManager.soundWrong = new AudioClip { name = "wrong" };
        // AdsData.Start requests an ad with this id, and an empty id makes the load fail.
        Obj("AdsData", null, 0f, 0f).AddComponent<AdsData>().idRewardedAds = "rewarded";
        GameObject time = Obj("TimeManager", null, 0f, 0f);
        time.AddComponent<TimeManager>().txtShowTime = Text("txtShowTime", time, 0f, 4.6f, string.Empty);

        game.stateStartGame = Obj("StateStartGame", null, 0f, 0f);
        game.parBtnStart = Obj("ParBtnStart", game.stateStartGame, 0f, 0f);
        // The position in this array becomes the button's LOAIGAME value through the cast below,
        // so the order must match the enum: index 0 is QUICKMATHEMATIC and index 5 is
        // ALLCATEGORIES.
        string[] theLoai = { "QuickMathematic", "TrueFalse", "MultiplicationTable", "Balance", "InputMath", "AllCategories" };
        game.allTheLoai = new List<GameObject>();
        for (int i = 0; i < theLoai.Length; i++)
        {
            // Every category button is built at its parent's origin. The first position and the x
            // and y distances set after the loop are handed to GameManager.
            GameObject btn = Btn(theLoai[i], game.parBtnStart, 2.4f, 1.6f, StringManager.tagTheLoaiGame, "btnTheLoai", theLoai[i]);
            btn.AddComponent<BtnManager>().btn = (LOAIGAME)i;
            game.allTheLoai.Add(btn);
        }
        game.firstPosTheLoai = new Vector3(-1.4f, 2.4f, 0f);
        game.distXTheLoai = 2.8f;
        game.distYTheLoai = 2f;

        game.parBtnDoKho = Obj("ParBtnDoKho", game.stateStartGame, 0f, 0f);
        game.txtNameTabDoKho = Text("txtNameTabDoKho", game.parBtnDoKho, 0f, 4f, string.Empty);
        // As with the categories, the order must match DOKHOGAME: "ViewTable" at index 3 becomes
        // VIEW.
        string[] doKho = { "Easy", "Hard", "Train", "ViewTable" };
        game.allDoKho = new List<GameObject>();
        for (int i = 0; i < doKho.Length; i++)
        {
            GameObject btn = Btn(doKho[i], game.parBtnDoKho, 3f, 1.6f, StringManager.tagDoKhoGame, "btnDoKho", doKho[i].ToUpper());
            btn.AddComponent<BtnManager>().kho = (DOKHOGAME)i;
            // The best-score text hangs under an extra child named, for example, "EasyBest", 0.5
            // below the button. That child comes after Btn's Bg and Text, so it is child 2.
            Text(doKho[i] + "BestText", Obj(doKho[i] + "Best", btn, 0f, -0.5f), 0f, 0f, string.Empty);
            game.allDoKho.Add(btn);
        }
        game.firstPosDoKho = new Vector3(0f, 2.4f, 0f);

        game.parViewCuuChuong = Obj("ParViewCuuChuong", game.stateStartGame, 0f, 0f);
        GameObject bang = Obj("BangCuuChuong", game.parViewCuuChuong, 0f, 0.6f);
        bang.AddComponent<BangCuuChuong>().txtBangCuuChuong = Text("txtBangCuuChuong", bang, 0f, 0f, string.Empty);
        // The arrows sit at x = -2.2 and 2.2 and y = -4.2, relative to ParViewCuuChuong, which is
        // at the origin.
        Btn("MoveLeft", game.parViewCuuChuong, 1f, 1f, StringManager.tagCuuChuong, "btnArrow", "<", -2.2f, -4.2f)
            .AddComponent<BtnManager>().cuuChuong = BTNCUUCHUONG.MOVELEFT;
        Btn("MoveRight", game.parViewCuuChuong, 1f, 1f, StringManager.tagCuuChuong, "btnArrow", ">", 2.2f, -4.2f)
            .AddComponent<BtnManager>().cuuChuong = BTNCUUCHUONG.MOVERIGHT;

        game.statePlayGame = Obj("StatePlayGame", null, 0f, 0f);
        game.txtScore = Text("txtScore", game.statePlayGame, 1.8f, 4.6f, "SCORE:0");
        game.parQuestion = Obj("Question", game.statePlayGame, 0f, 2.4f);
        Text("txtQuestion", game.parQuestion, 0f, 0f, string.Empty);
        // Question is added after its txtQuestion child exists, so the text is in place when
        // Question wakes.
        game.parQuestion.AddComponent<Question>();
        GameObject dogManager = Obj("DogManager", game.statePlayGame, 0f, 0f);
        DogManager dog = dogManager.AddComponent<DogManager>();
        dog.posStart = new Vector3(-2.4f, 3.6f, 0f);
        dog.posEnd = new Vector3(2.4f, 3.6f, 0f);
        // DogManager and StatePlayGame both sit at the origin, so the dog's local start equals
        // posStart in world space, the same point that DogManager.ResetCho writes back.
        dog.dog = Obj("Dog", dogManager, dog.posStart.x, dog.posStart.y);
        dog.dog.AddComponent<SpriteRenderer>().sprite = Sprite("dog");

        game.parAnsFour = Obj("ParAnsFour", game.statePlayGame, 0f, 0f);
        // Four plain answer buttons, Ans0 to Ans3, each 2.2 wide and 1.4 high, with empty labels.
        game.allAnsFour = Enumerable.Range(0, 4).Select(i => Ans("Ans" + i, game.parAnsFour, 2.2f, string.Empty)).ToList();
        game.firstPosAnsFour = new Vector3(-1.3f, 0.4f, 0f);
        game.distXFour = 2.6f;
        game.distYFour = 1.8f;
        game.parTrueFalse = Obj("ParTrueFalse", game.statePlayGame, 0f, 0f);
        game.allAnsTrueFalse = new List<GameObject> { Ans("True", game.parTrueFalse, 2.2f, "TRUE"), Ans("False", game.parTrueFalse, 2.2f, "FALSE") };
        game.firstPosTrueFalse = new Vector3(-1.3f, -0.6f, 0f);
        game.distXTrueFalse = 2.6f;
        game.parSoSanh = Obj("ParSoSanh", game.statePlayGame, 0f, 0f);
        game.allAnsSoSanh = new List<GameObject> { Ans("Greater", game.parSoSanh, 1.4f, ">"), Ans("Equal", game.parSoSanh, 1.4f, "="), Ans("Less", game.parSoSanh, 1.4f, "<") };
        game.firstPosSoSanh = new Vector3(-1.8f, -0.6f, 0f);
        game.distXSoSanh = 1.8f;
        game.parKeyInput = Obj("ParKeyInput", game.statePlayGame, 0f, 0f);
        // The index is cast to KEYINPUT, so the order must match the enum: digits 0 to 9 take
        // indices 0 to 9, then Delete, Clear and Submit.
        string[] keys = { "Key0", "Key1", "Key2", "Key3", "Key4", "Key5", "Key6", "Key7", "Key8", "Key9", "Delete", "Clear", "Submit" };
        game.allAnsKey = new List<GameObject>();
        for (int i = 0; i < keys.Length; i++)
        {
            // Indices below 10 are digit keys, built with an empty label. The last three keys show
            // their names in upper case.
            GameObject key = Btn(keys[i], game.parKeyInput, 1f, 1f, StringManager.tagKeyboard, "imageDefault", i < 10 ? string.Empty : keys[i].ToUpper());
            key.AddComponent<Answer>().kieuKey = (KEYINPUT)i;
            game.allAnsKey.Add(key);
        }
        game.firstPosAnsKey = new Vector3(-2.2f, 0.4f, 0f);
        game.distXKey = 1.1f;
        game.distYKey = 1.1f;

        game.posPopup = new Vector3(0f, 0.4f, 0f);
        game.parGameOver = Obj("GameOver", game.statePlayGame, 0f, 0.4f);
        game.parGameOver.AddComponent<SpriteRenderer>().sprite = Sprite("popup");
        Text("txtDislayScore", game.parGameOver, 0f, 0.8f, string.Empty);
        Btn("Retry", game.parGameOver, 2f, 1f, StringManager.tagBtnGameOver, "btnPopup", "RETRY", 0f, -1.2f);
        // The prompt sits at x = 0.8, so its children's offsets are relative to that. The text at
        // -0.8 lands at world x 0, and the buttons at -1.9 and 0.3 land at -1.1 and 1.1.
        game.parAskWatchAds = Obj("AskWatchAds", game.statePlayGame, 0.8f, 0.4f);
        game.parAskWatchAds.AddComponent<SpriteRenderer>().sprite = Sprite("popup");
        Text("txtAskWatchAds", game.parAskWatchAds, -0.8f, 1f, "Watch an ad to continue?");
        Btn("Watch", game.parAskWatchAds, 1.8f, 1f, StringManager.tagBtnWatchAds, "btnPopup", "WATCH", -1.9f, -1.2f)
            .AddComponent<BtnManager>().chucNangBtn = BTNWATCHADS.XEMADS;
        Btn("NoThanks", game.parAskWatchAds, 1.8f, 1f, StringManager.tagBtnWatchAds, "btnPopup", "NO THANKS", 0.3f, -1.2f)
            .AddComponent<BtnManager>().chucNangBtn = BTNWATCHADS.KHONGXEM;

        // Back is a root object under neither state, so it is shown or hidden on its own.
        game.btnBack = Btn("Back", null, 0.9f, 0.9f, StringManager.tagBtnback, "btnBack", "BACK", -2.4f, 4.6f);
        UIManager ui = Obj("UIManager", null, 0f, 0f).AddComponent<UIManager>();
        ui.imageBatSound = Sprite("imageBatSound");
        ui.imageTatSound = Sprite("imageTatSound");
        ui.statusAmThanh = TYPESOUND.TURNON;
        // The method groups bind to this ui instance, and the tap that hits the Sound or MoreGames
        // collider invokes them through onClick.
        ui.btnAmThanh = UiBtn("Sound", ui.imageBatSound, -1.4f, ui._nhanBtnAmThanh);
        ui.btnMoreGame = UiBtn("MoreGames", Sprite("btnMoreGame"), 1.4f, ui._nhanMoreGame);

        game.imageDefault = Sprite("imageDefault");
        game.imageGreen = Sprite("imageGreen");
        game.imageRed = Sprite("imageRed");
        game.imageYellow = Sprite("imageYellow");
        // The effects are prefabs, kept out of Engine.objects, and only their clones enter the
        // scene.
        game.effectGood = Prefab("effectGood");
        game.effectBad = Prefab("effectBad");
        game.posInsEffect = new Vector3(0f, 2.4f, 0f);

        // Begin wakes every active object tree. Run(1) then steps 64 frames of 1/64 s, and the
        // first of these calls each behaviour's Start.
        Engine.Begin();
        Engine.Run(1f);
    }

    public static GameObject Find(string name)
    {
        // Returns the first object with this name in creation order, inactive ones included, or
        // null. With duplicate names, such as several clones, the earliest one wins.
        return Engine.objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>A tap at the named object's point on the screen for one frame, then one second of
    /// game time; says why when there is nothing to tap there: hidden, or off the screen.</summary>
    public static string Click(string name)
    {
        GameObject obj = Find(name);
        if (obj == null)
        {
            return "no " + name + " in the scene";
        }
        // For example, Back at world (-2.4, 4.6) with the camera at the origin and size 5 maps to
        // x = (-2.4 / 2.8125 + 1) / 2 * 1080 = 79.2 and y = (4.6 / 5 + 1) / 2 * 1920 = 1843.2.
        Vector3 point = Camera.main.WorldToScreenPoint(obj.transform.position);
        // Step's hit test only sees active objects, so a hidden target is refused here instead of
        // letting the tap land on whatever lies at that point. The edges of the screen still count
        // as on it.
        if (!obj.activeInHierarchy || point.x < 0f || point.x > Screen.width || point.y < 0f || point.y > Screen.height)
        {
            return name + " is not shown";
        }
        // One frame in which GetMouseButtonDown(0) is true and the UI button under the point, if
        // any, fires.
        Engine.Step(point);
        // The tap frame already took deltaTime, so this brings the command to exactly one second
        // of game time.
        Engine.Run(1f - Engine.deltaTime);
        return null;
    }

    public static void Space()
    {
        // Space is reported by GetKeyDown for this one frame only, because Step clears it at the
        // end.
        Engine.Step(key: KeyCode.Space);
        Engine.Run(1f - Engine.deltaTime);
    }

    /// <summary>A line for each active object that shows a text, a sprite or an image.</summary>
    public static IEnumerable<string> Show()
    {
        // The heading gives game time to one decimal and the camera size to two, since the camera
        // size can change while the game runs.
        yield return "-- " + Num(Time.time) + " s, camera size " + Camera.main.orthographicSize.ToString("0.00", CultureInfo.InvariantCulture) + " --";
        // Objects are listed in creation order, and inactive parents hide their whole subtree.
        foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy))
        {
            // An object with both a non-empty text and a sprite prints the text.
            string text = obj.GetComponent<TMP_Text>()?.text;
            // A SpriteRenderer's sprite wins. An Image's sprite is used only when there is no
            // renderer or its sprite is null.
            Sprite sprite = obj.GetComponent<SpriteRenderer>()?.sprite ?? obj.GetComponent<Image>()?.sprite;
            if (!string.IsNullOrEmpty(text) || sprite != null)
            {
                Vector3 pos = obj.transform.position;
                Vector3 scale = obj.transform.localScale;
                // The scale is printed only when x or y differs from 1, and newlines become " / ",
                // so the ten-line multiplication table prints on one line.
                yield return obj.name + " (" + Num(pos.x) + ", " + Num(pos.y) + ")"
                    + (scale.x != 1f || scale.y != 1f ? " scale (" + Num(scale.x) + ", " + Num(scale.y) + ")" : string.Empty)
                    + ": " + (string.IsNullOrEmpty(text) ? "[" + sprite.name + "]" : "\"" + text.Replace("\n", " / ") + "\"");
            }
        }
    }

    static string Num(float value)
    {
        // Adding 0.0 turns a negative zero into positive zero. For example, -0.04 rounds to -0,
        // and the addition makes it print as "0.0" rather than "-0.0".
        return (Math.Round(value, 1) + 0.0).ToString("0.0", CultureInfo.InvariantCulture);
    }

    static Sprite Sprite(string name)
    {
        if (!sprites.TryGetValue(name, out Sprite sprite))
        {
            // Each placeholder sprite is 1 x 1 world unit.
            sprite = new Sprite { name = name, bounds = new Bounds { size = new Vector3(1f, 1f, 0f) } };
            sprites[name] = sprite;
        }
        return sprite;
    }

    static GameObject Obj(string name, GameObject parent, float x, float y)
    {
        GameObject obj = new GameObject(name);
        // A null parent makes a root. The position is set after parenting, so x and y are relative
        // to the parent.
        obj.transform.SetParent(parent?.transform);
        obj.transform.localPosition = new Vector3(x, y, 0f);
        return obj;
    }

    static TextMeshPro Text(string name, GameObject parent, float x, float y, string text)
    {
        TextMeshPro txt = Obj(name, parent, x, y).AddComponent<TextMeshPro>();
        txt.text = text;
        return txt;
    }

    /// <summary>A tagged button of width w and height h: its collider, a sprite (child 0) and a label (child 1).</summary>
    static GameObject Btn(string name, GameObject parent, float w, float h, string tag, string sprite, string label, float x = 0f, float y = 0f)
    {
        GameObject btn = Obj(name, parent, x, y);
        btn.tag = tag;
        // The collider's size is the hit area that Physics2D.OverlapPoint tests, with w/2 and h/2
        // on either side of the button's centre.
        btn.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        // The background sprite and label are separate child objects. Show therefore prints them
        // as separate lines, and the button object itself prints nothing.
        Obj(name + "Bg", btn, 0f, 0f).AddComponent<SpriteRenderer>().sprite = Sprite(sprite);
        Text(name + "Text", btn, 0f, 0f, label);
        return btn;
    }

    static GameObject Ans(string name, GameObject parent, float w, string label)
    {
        // Answer is added after Btn, so status starts at RESULT.TRUE, the enum's zero.
        GameObject ans = Btn(name, parent, w, 1.4f, StringManager.tagCauTraLoi, "imageDefault", label);
        ans.AddComponent<Answer>();
        return ans;
    }

    /// <summary>A screen button of the UI, its onClick wired as in the editor.</summary>
    static Button UiBtn(string name, Sprite sprite, float x, Action onClick)
    {
        // Every screen button sits on the row at y = -4.2.
        GameObject obj = Obj(name, null, x, -4.2f);
        obj.AddComponent<Image>().sprite = sprite;
        // Engine.Step finds a Button only through the collider under the tap, so a Button without
        // this collider could never be clicked.
        obj.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
        Button btn = obj.AddComponent<Button>();
        btn.onClick.AddListener(onClick);
        return btn;
    }

    /// <summary>An asset that Instantiate copies into the scene; not itself in the scene.</summary>
    static GameObject Prefab(string name)
    {
        // The GameObject constructor registers every object in Engine.objects. Removing it here
        // keeps the prefab out of Find, Show, Begin and the frame loop. Instantiate's clones are
        // registered again by that same constructor.
        GameObject prefab = new GameObject(name);
        Engine.objects.Remove(prefab);
        return prefab;
    }
}
