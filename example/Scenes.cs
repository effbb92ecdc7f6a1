using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scene files: builds each scene from the game's scripts, sets the fields the
/// inspector would set and wires the buttons as the scenes' onClick entries would.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("MenuScene", MenuScene);
        Engine.RegisterScene("GameScene", GameScene);
        Engine.RegisterScene("TestScene", TestScene);
    }

    /// <summary>The active object of that name in the loaded scene, or null.</summary>
    public static GameObject Find(string name) => Engine.roots.Select(r => Find(r.transform, name)).FirstOrDefault(o => o != null);

    static GameObject Find(Transform t, string name) =>
        !t.gameObject.activeSelf ? null : t.name == name ? t.gameObject : Engine.Children(t).Select(c => Find(c, name)).FirstOrDefault(o => o != null);

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    /// <summary>Sets a field as the scene file does, private ones included.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button MakeButton(string name, Transform parent, Action<GameObject> onClick, bool label = false)
    {
        var button = Make(name, parent).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(() => onClick(button.gameObject));
        if (label) Label("Text", button.transform);
        return button;
    }

    static void MessageBox(bool exitGame)
    {
        var box = Make("msgbox");
        var dialog = Make("dialog", box.transform);
        var panel = box.AddComponent<Panel_MassageBox>();
        Set(panel, "text_Notic", Label("msg", dialog.transform));
        Set(panel, "button_Play", MakeButton("ok", dialog.transform, null, true));
        Set(panel, "button_Exit", MakeButton("cancel", dialog.transform, null, true));
        if (exitGame) box.AddComponent<ExitGame>();
    }

    static void ExitNotice(bool quit)
    {
        var notic = Make("notic");
        var panel = notic.AddComponent<Panel_Menu_Notic>();
        panel.quit = quit;
        Set(panel, "text_Exit", Label("exitTip", notic.transform));
    }

    static void MenuScene()
    {
        var menuObject = Make("menu");
        var menu = menuObject.AddComponent<MenuUI>();
        menu.gameScene = "GameScene";
        Label("gold", menuObject.transform);
        menu.textLife = Label("life", menuObject.transform);
        foreach (var name in new[] { "start", "store", "sound" }) MakeButton(name, menuObject.transform, menu.OnClick);
        var soundImage = menuObject.transform.Find("sound").gameObject.AddComponent<Image>();
        soundImage.sprite = Resources.Load("soundon", typeof(Sprite)) as Sprite;
        var store = Make("storePanel", menuObject.transform, active: false);
        for (int i = 1; i <= 9; i++) MakeButton("buy" + i, Make("item" + i, store.transform).transform, menu.OnClick);
        MakeButton("Exit", store.transform, menu.OnClick);
        menu.lifeBuy = Make("lifeBuy", menuObject.transform, active: false);
        menu.LifeTip = Label("tip", menu.lifeBuy.transform);
        MakeButton("yes", menu.lifeBuy.transform, _ => menu.onLifeYes());
        MakeButton("no", menu.lifeBuy.transform, _ => menu.onLifeNo());

        var notice = Make("notice");
        notice.AddComponent<Image>();
        Label("Text", notice.transform);
        notice.AddComponent<NoticePanel>();
        MessageBox(true);
        var quit = MakeButton("quit", null, null);
        var exit = quit.gameObject.AddComponent<ExitGame2>();
        quit.onClick.AddListener(exit.Exit);
    }

    static GameObject Body(string name, string layer, float radius, bool rigidbody)
    {
        var o = Make(name);
        o.layer = LayerMask.NameToLayer(layer);
        if (rigidbody) o.AddComponent<Rigidbody2D>();
        o.AddComponent<Collider2D>().radius = radius;
        return o;
    }

    static void GameScene()
    {
        var explosion = Engine.Prefab(Make("explosion"));
        var bullet = Engine.Prefab(Body("bullet", "Bullet_Player", 0.1f, true));
        var anemyBullet = Engine.Prefab(Body("anemyBullet", "Bullet_Anemy", 0.1f, true));
        var anemy = Body("anemy", "Anemy", 0.5f, false);
        anemy.transform.rotation = Quaternion.Euler(0, 0, 180);
        var anemyControl = anemy.AddComponent<AnemyControl>();
        anemyControl.AllLife = 3;
        anemyControl.bullet = anemyBullet.transform;
        anemyControl.bulletSpawnPoint = new[] { Make("gun", anemy.transform, 0, 0.5f).transform };
        anemyControl.explore = explosion.transform;
        Engine.Prefab(anemy);
        var bomb = Body("bomb", "Bullet_Player", 0.3f, true);
        Set(bomb.AddComponent<Boom>(), "expare", explosion.transform);
        Engine.Prefab(bomb);

        var game = Make("GameManager").AddComponent<GameManager>();
        var hud = Make("hud");
        game.panel_Show = hud.AddComponent<Panel_Show>();
        Set(game.panel_Show, "text_Score", Label("score", hud.transform));
        Set(game.panel_Show, "slider", Make("lifebar", hud.transform).AddComponent<Slider>());
        PlayerControl player = null;
        Set(game.panel_Show, "button_Boom", MakeButton("boom", hud.transform, _ => player.ShootBoom()));
        MakeButton("restart", hud.transform, _ => game.OnPlay());
        MessageBox(false);
        ExitNotice(false);

        var playerObject = Body("Player", "Player", 0.5f, true);
        playerObject.transform.position = new Vector3(0, -3, 0);
        player = playerObject.AddComponent<PlayerControl>();
        player.AllLife = 10;
        player.bullet = bullet.transform;
        player.bulletSpawnPoint = new[] { Make("gunL", playerObject.transform, -0.3f, 0.5f).transform, Make("gunR", playerObject.transform, 0.3f, 0.5f).transform };
        player.explore = explosion.transform;
        Set(player, "boom", bomb.transform);
        Make("spawner", null, 0, 6.5f).AddComponent<AnemySpawner>().anemys = new[] { anemy.transform };

        var panel = Make("joystickPanel");
        panel.AddComponent<Panel_Joystick>();
        Stick(Make("joystick", panel.transform, 150, 150), "1", true);
        Make("fire").AddComponent<ButtonInput>().name = "fire";
    }

    static void Stick(GameObject o, string name, bool autoHide)
    {
        o.AddComponent<Image>();
        var stick = o.AddComponent<MyJoystick>();
        stick.joystickName = name;
        stick.movementRange = 200;
        stick.isAutioHide = autoHide;
    }

    static void TestScene()
    {
        Stick(Make("stick", null, 150, 150), "move", false);
        Make("cube").AddComponent<CubeMove>().controlJoysticName = "move";
        var fire = Make("fire");
        fire.AddComponent<ButtonInput>().name = "fire";
        fire.AddComponent<Test>();
        ExitNotice(true);
    }
}
