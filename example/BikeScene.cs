/*
 * Builds the bike game's whole scene in code, starts it, then drives it with one-line user actions
 * and reports what the player would see. Build resets the engine, creates template objects under
 * an inactive holder, then the bike, managers, road and canvas screens, wires their fields, and
 * runs Engine.Play and one frame before returning. Do parses an action and delivers it by
 * reflection, SendMessage or a ScrollManager call, then runs one more frame unless it throws.
 * Describe finds the screen whose alpha is 1 and walks its active children with Show. Player, the
 * two scroll managers and Screens are the state the three share.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using Bravivio;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part: the scene as the Unity editor's scene holds it (objects, tags, child names,
/// wired fields, placeholder sprites), started and run frame by frame, and a user's actions
/// delivered as the UI, the physics engine and the scroll views would. The game itself is in src/.
/// </summary>
public class BikeScene
{
    /// <summary>
    /// The bike's root object; ride moves it, touch picks the object nearest its x, and Describe
    /// prints its sprite's name.
    /// </summary>
    public GameObject Player;
    public ScrollManager BikeScroll;
    public ScrollManager ThemeScroll;
    /// <summary>
    /// Held in CanvasManager's field order, Menu at 0 to GameOver at 7; Describe looks here for the
    /// group with alpha 1.
    /// </summary>
    public CanvasGroup[] Screens;

    public static BikeScene Build()
    {
        // Marks every earlier object destroyed and resets time and pending Invokes, so a second
        // Build starts from an empty scene at timeScale 1.
        Engine.Clear();
        var scene = new BikeScene();

        // Prefab assets: an inactive holder keeps them out of the running scene.
        Transform prefabs = New("Prefabs").transform;
        // Engine.Play wakes only active roots and Frame runs only scripts active in the hierarchy,
        // so objects under this holder never Awake, Start or Update and serve only as templates.
        prefabs.gameObject.SetActive(false);
        GameObject chunk = New("Chunk", prefabs, "Road");
        chunk.AddComponent<SpriteRenderer>();
        chunk.AddComponent<Collider2D>();
        GameObject gem = New("Gem", chunk.transform, "Gem");
        // With ChunkLength 10, a piece laid at x 0 holds its gem at x 5 and its enemy at x 8, the
        // next piece at 15 and 18.
        gem.transform.localPosition = new Vector3(5, 1, 0);
        gem.AddComponent<SpriteRenderer>();
        gem.AddComponent<Collider2D>();
        gem.AddComponent<GemBehavior>();
        New("Burst", gem.transform).AddComponent<ParticleSystem>();
        GameObject enemy = New("Enemy", chunk.transform, "Enemy");
        enemy.transform.localPosition = new Vector3(8, 0, 0);
        enemy.AddComponent<Collider2D>();
        // The bike tile carries an ItemBike as well as its BikeItemView; the theme tile has only
        // its view.
        GameObject bikeTile = Tile<BikeItemView>("BikeTile", prefabs);
        bikeTile.AddComponent<ItemBike>();
        GameObject themeTile = Tile<ThemeItemView>("ThemeTile", prefabs);

        GameObject controller = New("GameController");
        GameController gc = controller.AddComponent<GameController>();
        TextManager tm = controller.AddComponent<TextManager>();
        PlayerPrefsManager ppm = controller.AddComponent<PlayerPrefsManager>();

        scene.Player = New("Player", null, "Player");
        scene.Player.AddComponent<SpriteRenderer>();
        // The root body comes first, then F_Wheel and R_Wheel, and that is the order
        // PlayerController.Bodies gets.
        var bodies = new List<Rigidbody2D> { scene.Player.AddComponent<Rigidbody2D>() };
        foreach (string wheel in new[] { "F_Wheel", "R_Wheel" })
        {
            GameObject w = New(wheel, scene.Player.transform);
            w.AddComponent<SpriteRenderer>();
            w.AddComponent<Collider2D>();
            w.AddComponent<GroundDetection>();
            bodies.Add(w.AddComponent<Rigidbody2D>());
        }
        // Every body starts kinematic, so ride refuses to move the bike until
        // PlayerController.SetKinematic(false) frees them.
        bodies.ForEach(b => b.isKinematic = true);
        scene.Player.AddComponent<PlayerController>().Bodies = bodies.ToArray();

        // Tagged so that it can be found by its tag.
        GameObject sounds = New("SoundsManager", null, "SoundsManager");
        sounds.AddComponent<AudioSource>();
        sounds.AddComponent<SoundsManager>().GemSound = new AudioClip("gem");

        ChunkManager chm = New("Road").AddComponent<ChunkManager>();
        chm.ChunkPrefabs = new[] { chunk };
        // ResetRoad lays three pieces at x 0, 10 and 20; Update lays another while the next slot
        // is under 30 ahead of the player (a player at x 5 gets one at 30) and drops a piece once
        // its x plus 20 is behind the player.
        chm.ChunkLength = 10;
        chm.ChunksAhead = 3;
        chm.Player = scene.Player.transform;

        Transform canvas = New("Canvas").transform;
        CanvasManager cm = canvas.gameObject.AddComponent<CanvasManager>();
        // The names' order must match the index assignments below; reordering it wires the wrong
        // screen to each CanvasManager field.
        scene.Screens = new[] { "Menu", "Game", "Tutorial", "Shop", "Settings", "Stats", "Pause", "GameOver" }
            .Select(n => New(n, canvas).AddComponent<CanvasGroup>()).ToArray();
        cm.MenuCG = scene.Screens[0];
        cm.GameCG = scene.Screens[1];
        cm.TutorialCG = scene.Screens[2];
        cm.ShopCG = scene.Screens[3];
        cm.SettingsCG = scene.Screens[4];
        cm.StatsCG = scene.Screens[5];
        cm.PauseCG = scene.Screens[6];
        cm.GameOverCG = scene.Screens[7];

        Transform menu = cm.MenuCG.transform;
        FunnyFactsController ffc = menu.gameObject.AddComponent<FunnyFactsController>();
        ffc.T_Funny_Fact = NewText("FunnyFact", menu);
        tm.MenuBestScoreText = NewText("BestScore", menu);
        tm.MenuGemsText = NewText("Gems", menu);
        Image menuBike = New("MenuBike", menu).AddComponent<Image>();
        New("F_Wheel", menuBike.transform).AddComponent<Image>();
        New("R_Wheel", menuBike.transform).AddComponent<Image>();
        // Its Light and point children are texts showing "*", so Describe prints them while they
        // are active.
        Text shopBtn = NewText("ShopBtn", menu, "Shop");
        NewText("Light", shopBtn.transform, "*");
        NewText("point", shopBtn.transform, "*");

        cm.TutorialCG.gameObject.AddComponent<TutorialManager>();
        NewText("Hint", cm.TutorialCG.transform, "Press the throttle");

        Transform shopT = cm.ShopCG.transform;
        ShopManager shop = shopT.gameObject.AddComponent<ShopManager>();
        shop.BikePrefab = bikeTile;
        shop.ThemePrefab = themeTile;
        // Each scroll gets a ScrollManager of its own Type, kept in the scene so that scroll can
        // call OnValueChanged directly; tiles go under its Content child.
        shop.BikeScroll = New("BikeScroll", shopT);
        scene.BikeScroll = shop.BikeScroll.AddComponent<ScrollManager>();
        scene.BikeScroll.Type = ShopManager.ItemType.Bike;
        shop.BikeItemContent = New("Content", shop.BikeScroll.transform);
        shop.ThemeScroll = New("ThemeScroll", shopT);
        scene.ThemeScroll = shop.ThemeScroll.AddComponent<ScrollManager>();
        scene.ThemeScroll.Type = ShopManager.ItemType.Theme;
        shop.ThemeItemContent = New("Content", shop.ThemeScroll.transform);
        shop.ConfirmPanel = New("ConfirmPanel", shopT);
        New("Bike", shop.ConfirmPanel.transform).AddComponent<Image>();
        NewText("Unlocked", shop.ConfirmPanel.transform, "Unlocked!");
        shop.BuyBikeBtn = NewText("BuyBikeBtn", shopT, "Buy bike 250").gameObject;
        shop.BuyThemeBtn = NewText("BuyThemeBtn", shopT, "Buy theme 250").gameObject;
        // One Text object serves both as ShopManager's CoinText and TextManager's ShopGemsText.
        shop.CoinText = tm.ShopGemsText = NewText("Coins", shopT);
        shop.Player = scene.Player.transform;
        shop.MenuBikeImg = menuBike.transform;
        // Three bikes, sprites named bike0 to bike2 and wheel0 to wheel2, and three theme colours,
        // index 0 white; Describe prints the road colour a theme gives.
        shop.BikesSprite = Enumerable.Range(0, 3).Select(i => new ShopManager.BikeStruct
            { BikeBody = new Sprite("bike" + i), BikeWheel = new Sprite("wheel" + i) }).ToArray();
        shop.ThemesColor = new[] { Color.white, new Color(1, 0.5f, 0), new Color(0.3f, 0.6f, 1) };
        shop.PP = ppm;

        cm.StatsCG.gameObject.AddComponent<Stats>();
        GameOver gameOver = cm.GameOverCG.gameObject.AddComponent<GameOver>();
        gameOver.ScoreText = NewText("Score", gameOver.transform);
        gameOver.BestScoreText = NewText("Best", gameOver.transform);

        // The prompt sits under the canvas rather than under a screen, so Describe sees its text
        // only after ShowText reparents it onto the shown screen.
        GameObject prompt = New("TextPrompt", canvas);
        prompt.AddComponent<TextPrompt>().PromptText = NewText("Prompt", prompt.transform);

        gc.ShopBtn = shopBtn.gameObject;
        gc.gameOver = gameOver;
        gc.CM = cm;
        gc.ChM = chm;
        gc.FFC = ffc;
        gc.adManager = New("AdManager").AddComponent<AdManager>();
        gc.TM = tm;
        gc.PPM = ppm;
        gc.SM = New("StatsManager").AddComponent<StatsManager>();
        gc.PlayerInitialPos = New("PlayerInitialPos").transform;

        // Play runs Awake and OnEnable on the active roots, and this frame runs Start before any
        // Update, so every live script has started when Build returns.
        Engine.Play();
        Engine.Frame();
        return scene;
    }

    // A shop tile prefab; its lock is the fifth child, where ItemBike reads it.
    static GameObject Tile<T>(string name, Transform parent) where T : Item
    {
        // Child order matters: ItemImg is child 0, which Show skips when it lists a tile's active
        // flags from child 1 on.
        GameObject tile = New(name, parent);
        T item = tile.AddComponent<T>();
        item.ItemImg = New("ItemImg", tile.transform).AddComponent<Image>();
        New("F_Wheel", item.ItemImg.transform).AddComponent<Image>();
        New("R_Wheel", item.ItemImg.transform).AddComponent<Image>();
        item.Toggle = New("Toggle", tile.transform);
        item.Check = New("Check", tile.transform);
        item.RotationLight = New("RotationLight", tile.transform);
        item.Lock = New("Lock", tile.transform);
        item.YellowFrame = New("YellowFrame", tile.transform);
        item.WhiteFrame = New("WhiteFrame", tile.transform);
        item.PinkFrame = New("PinkFrame", tile.transform);
        item.Mask = New("Mask", tile.transform);
        return tile;
    }

    static GameObject New(string name, Transform parent = null, string tag = "Untagged")
    {
        // The tag is set before parenting; objects without one get "Untagged".
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        return go;
    }

    static Text NewText(string name, Transform parent, string text = "")
    {
        Text t = New(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// A user's line: click Type.Method [int], ride N, touch Road|Enemy|Gem, scroll bikes|themes P,
    /// frames N. A frame follows each action.
    /// </summary>
    public void Do(string line)
    {
        // Empty entries are removed, so repeated spaces are fine; a blank line would fail at w[0],
        // which is why Program skips blank lines.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "click":
                // "click CanvasManager.SetShopCG" looks the type up by its full name in the game's
                // assembly and calls the public method on the first object of that type found;
                // extra words are passed as ints, so a non-number throws FormatException.
                string[] button = w[1].Split('.');
                Type type = typeof(GameController).Assembly.GetType(button[0]);
                object[] args = w.Skip(2).Select(a => (object)int.Parse(a)).ToArray();
                // Unwrapping the TargetInvocationException rethrows the game's own exception with
                // its stack, so Program prints that type and message.
                try { type.GetMethod(button[1]).Invoke(Object.FindObjectOfType(type), args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                break;
            case "ride":
                // No physics runs here: ride shifts the bike's x by the given amount, parsed
                // invariantly so "2.5" works in any culture, and the closing frame lets
                // ChunkManager lay and drop pieces.
                if (Player.GetComponent<Rigidbody2D>().isKinematic || Time.timeScale == 0)
                    Console.WriteLine("(the bike's body is kinematic or time is frozen: it does not move)");
                else
                    Player.transform.position += new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), 0, 0);
                break;
            case "touch":
                // The tagged object with the smallest x distance to the bike is chosen; First
                // throws if nothing carries the tag.
                GameObject other = GameObject.FindGameObjectsWithTag(w[1])
                    .OrderBy(g => Math.Abs(g.transform.position.x - Player.transform.position.x)).First();
                // A gem arrives as a trigger on the bike's root; Road and Enemy arrive as a
                // collision on the front wheel, which carries GroundDetection.
                if (w[1] == "Gem")
                    Player.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
                else
                    Player.transform.Find("F_Wheel").gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other));
                break;
            case "scroll":
                (w[1] == "bikes" ? BikeScroll : ThemeScroll).OnValueChanged(new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), 0));
                break;
            case "frames":
                // This loop runs N - 1 frames because Do always ends with one more, so frames 3
                // runs three in all and frames 0 still runs one.
                for (int i = 1; i < int.Parse(w[1]); i++) Engine.Frame();
                break;
            default:
                // An unknown action throws before the closing frame, so no time passes.
                throw new ArgumentException("unknown action: " + line);
        }
        Engine.Frame();
    }

    /// <summary>What the player sees: the state, the screen shown and what is on it.</summary>
    public string Describe()
    {
        // First throws if no screen has alpha 1.
        CanvasGroup shown = Screens.First(s => s.alpha == 1);
        var sb = new StringBuilder();
        sb.AppendLine("state=" + GameController.gameState + " timeScale=" + Time.timeScale + " score=" + GameController.SCORE
            + " best=" + GameController.bestScore + " gems=" + GameController.GEMS + " bike=" + Player.GetComponent<SpriteRenderer>().sprite.name
            + " road=" + GameObject.FindGameObjectWithTag("Road").GetComponent<SpriteRenderer>().color);
        sb.AppendLine("screen " + shown.gameObject.name);
        Show(shown.transform, sb);
        return sb.ToString();
    }

    static void Show(Transform t, StringBuilder sb)
    {
        // An inactive object hides itself and its whole subtree.
        if (!t.gameObject.activeSelf) return;
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        // Empty texts are skipped, so a prompt cleared by HideText prints nothing.
        if (text != null && text.text != "") sb.AppendLine("  " + t.gameObject.name + ": " + text.text);
        // Colours are compared by their printed form, so a colour that prints like white counts as
        // white and adds no tint.
        string tint = image == null || image.color.ToString() == Color.white.ToString() ? string.Empty : " " + image.color;
        // An image shows only with a sprite or a non-white tint; a white image without a sprite
        // prints nothing.
        if (image != null && (image.sprite != null || tint != string.Empty)) sb.AppendLine("  " + t.gameObject.name + ": " + image.sprite?.name + tint);
        // A locked, unselected bike tile prints its name followed by Toggle Lock PinkFrame Mask,
        // and its children are not walked further.
        if (t.GetComponent<Item>() != null)
        {
            // A tile shows which of its flags are on.
            sb.AppendLine("  " + t.gameObject.name + ":" + string.Concat(Enumerable.Range(1, t.childCount - 1)
                .Select(t.GetChild).Where(c => c.gameObject.activeSelf).Select(c => " " + c.gameObject.name)));
            return;
        }
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), sb);
    }
}
