// The start's build settings: the menu (build index 0) and the game (build index 1), built in
// code as Unity loads a scene. Art is blank placeholders: sprites and materials with names only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Both builders share toWake, so each builder must end with WakeAll. A root left queued would be
/// woken by whichever builder runs next.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Passed as the transform type, this gives an object a RectTransform, which the GameObject
    /// constructor picks out of the types it is given.
    /// </summary>
    private static readonly Type ui = typeof(RectTransform);
    private static readonly List<GameObject> toWake = new List<GameObject>();

    public static void Register()
    {
        // These are appended after the eight built-in entries, so Cards sits at index 8 of
        // Engine.layers and Enemies at 9. This must happen before BuildGame looks the names up
        // with LayerMask.NameToLayer.
        Engine.layers.Add("Cards");
        Engine.layers.Add("Enemies");
        Engine.RegisterScene(0, BuildMenu);
        Engine.RegisterScene(1, BuildGame);
    }

    /// <summary>
    /// Roots start inactive so that their fields are all set before WakeAll wakes them in order.
    /// </summary>
    private static GameObject Root(string name, bool wake = true, Type transform = null)
    {
        GameObject root = new GameObject(name, transform ?? typeof(Transform));
        // SetActive(false) wakes nothing. Roots made with wake false, such as Prefabs, stay
        // inactive, so components added under them get no Awake.
        root.SetActive(false);
        if (wake)
        {
            toWake.Add(root);
        }
        return root;
    }

    private static GameObject Child(string name, GameObject parent, float x = 0, float y = 0, Type transform = null)
    {
        GameObject child = new GameObject(name, transform ?? typeof(Transform));
        child.transform.SetParent(parent.transform);
        // Set after parenting, so x and y are offsets from the parent.
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    private static void WakeAll()
    {
        foreach (GameObject root in toWake)
        {
            // Roots wake in the order Root queued them. In the game that order is Main Camera,
            // GameController, SpellManager, the three slots, CardManager, EnemyManager, Canvas and
            // Castle Wall.
            root.SetActive(true);
        }
        toWake.Clear();
    }

    private static Sprite[] Sprites(string sheet, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            // Sprites("Element", 4) gives Element_0 to Element_3, the names that show prints.
            sprites[i] = new Sprite { name = sheet + "_" + i };
        }
        return sprites;
    }

    private static SpriteRenderer Draw(GameObject obj, Sprite sprite)
    {
        SpriteRenderer renderer = obj.AddComponent<SpriteRenderer>();
        renderer.sprite = sprite;
        return renderer;
    }

    private static GameObject Particles(string name, GameObject parent)
    {
        GameObject particles = Child(name, parent);
        // The renderer is what show lists as particles.
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<ParticleSystemRenderer>();
        return particles;
    }

    /// <summary>
    /// Sees x and y from -5 to 5, and more to the sides.
    /// </summary>
    private static void CameraAndController()
    {
        GameObject camera = Root("Main Camera");
        camera.tag = "MainCamera";
        // Ten units in front of the origin. With orthographicSize 5 the view is 10 units tall,
        // running from y -5 to 5. The mouse command finds this camera through Camera.main by its
        // tag.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 5;
        Root("GameController").AddComponent<GameController>().dontDestroy = true;
    }

    private static void BuildMenu()
    {
        CameraAndController();
        // The press command needs this. The game scene gets no EventSystem, so press does nothing
        // there.
        Root("EventSystem").AddComponent<EventSystem>();
        MenuManager menu = Root("MenuManager").AddComponent<MenuManager>();
        // A blank mixer. The stub's SetFloat prints each level it is given.
        menu.audioMixer = new AudioMixer { name = "Mixer" };
        menu.speed = 5;
        menu.screens = Root("Canvas", true, ui);
        // The main menu rests on the target, the screen point of (0, -1); the others a screen away.
        menu.mainMenuScreen = Child("Main Menu", menu.screens, 800, 360, ui);
        // Measured from the main menu, How To Play is 1600 to the right, Settings 900 below and
        // Credits 1600 to the left.
        menu.howToPlayScreen = Child("How To Play", menu.screens, 2400, 360, ui);
        menu.settingsScreen = Child("Settings", menu.screens, 800, -540, ui);
        menu.creditsScreen = Child("Credits", menu.screens, -800, 360, ui);
        // Buttons are stacked 50 apart, from 100 down to -100. Each object is named after its
        // label, so press finds it by that name.
        Button("Play", menu.mainMenuScreen, 100, menu.LoadMainLevel);
        Button("How To Play", menu.mainMenuScreen, 50, menu.HowToPlay);
        Button("Settings", menu.mainMenuScreen, 0, menu.SettingsScreen);
        Button("Credits", menu.mainMenuScreen, -50, menu.CreditsScreen);
        Button("Quit", menu.mainMenuScreen, -100, menu.Quit);
        foreach (GameObject screen in new[] { menu.howToPlayScreen, menu.settingsScreen, menu.creditsScreen })
        {
            // One Back button per other screen, all at y -150 and all leading to MainScreen.
            Button("Back", screen, -150, menu.MainScreen);
        }
        Volume("Master", menu.settingsScreen, 100, menu.SetMasterLevel);
        Volume("Effects", menu.settingsScreen, 50, menu.SetEffectsLevel);
        Volume("Music", menu.settingsScreen, 0, menu.SetMusicLevel);
        WakeAll();
    }

    private static void Button(string name, GameObject screen, float y, Action onClick)
    {
        Child(name, screen, 0, y, ui).AddComponent<Button>().onClick.AddListener(onClick);
    }

    private static void Volume(string name, GameObject screen, float y, Action<float> onValueChanged)
    {
        Slider slider = Child(name, screen, 0, y, ui).AddComponent<Slider>();
        // The range runs from 0.0001, not 0, up to 1, and each slider starts at the top. The
        // listener is given the new value.
        slider.minValue = 0.0001f;
        slider.maxValue = 1;
        slider.value = 1;
        slider.onValueChanged.AddListener(onValueChanged);
    }

    private static void BuildGame()
    {
        CameraAndController();
        // Inactive and never queued, so the templates under it never wake. Instantiate copies them
        // with activeSelf true, so copies placed under no inactive parent do wake.
        GameObject prefabs = Root("Prefabs", false);

        SpellManager spells = Root("SpellManager").AddComponent<SpellManager>();
        spells.elementSprites = Sprites("Element", 4);
        spells.shapeSprites = Sprites("Shape", 4);
        spells.castSprites = Sprites("Cast", 4);
        spells.elementSpriteWords = Sprites("ElementWords", 4);
        spells.shapeSpriteWords = Sprites("ShapeWords", 4);
        spells.castSpriteWords = Sprites("CastWords", 4);
        spells.defaultSprites = Sprites("Default", 3);
        spells.shapeCursorSprites = Sprites("Cursor", 4);
        // Index order is Circle, Beam, Wall, Point, each a Particles child of Prefabs with a name
        // such as "Circle Particles".
        spells.particleEffectShapes = new[] { "Circle", "Beam", "Wall", "Point" }.Select(shape => Particles(shape + " Particles", prefabs)).ToArray();
        // Colors by index are red, blue, green and (1, 1, 0), which is yellow.
        spells.particleEffectColors = new[] { Color.red, Color.blue, Color.green, new Color(1, 1, 0) };
        spells.shapeCursor = Root("Shape Cursor", false);
        Draw(spells.shapeCursor, null);
        spells.shapeCursor.AddComponent<SpellObject>();
        spells.shapeCursor.AddComponent<AudioSource>();
        string[] slots = { "Element", "Shape", "Cast" };
        for (int i = 0; i < slots.Length; i++)
        {
            GameObject slot = Root(slots[i]);
            // Slots stack down the left at x -7: Element at y 3, Shape at 1.5 and Cast at 0 (3 -
            // 1.5 * i). Each shows defaultSprites[i] and has an empty Icon child.
            slot.transform.position = new Vector3(-7, 3 - 1.5f * i, 0);
            Draw(slot, spells.defaultSprites[i]);
            Draw(Child("Icon", slot), null);
        }

        CardManager cards = Root("CardManager").AddComponent<CardManager>();
        cards.cardPrefab = CardFace(Child("Card", prefabs));
        // The scripts and collider go on the template under the inactive Prefabs root, so they
        // wake only in copies.
        cards.cardPrefab.AddComponent<Card>().moveSpeed = 3;
        cards.cardPrefab.AddComponent<BoxCollider2D>().size = new Vector2(1, 1.4f);
        cards.cardPrefab.layer = LayerMask.NameToLayer("Cards");
        cards.cardPrefab.tag = "Card";
        // One sprite per character, by index: letterSprites[0] is Letters_F and letterSprites[11]
        // is Letters_D. numberSprites runs from Numbers_1 to Numbers_8.
        cards.letterSprites = "FRAVCBWESGTD".ToCharArray().Select(letter => new Sprite { name = "Letters_" + letter }).ToArray();
        cards.numberSprites = "12345678".ToCharArray().Select(number => new Sprite { name = "Numbers_" + number }).ToArray();
        // A second card face on its own inactive root, drawn at 1.5 times the size.
        cards.zoomCard = CardFace(Root("Zoom Card", false));
        cards.zoomCard.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        // Six cards fit between the bounds on a low arc above the bottom of the screen.
        cards.spacing = 1.5f;
        cards.amplitude = 0.5f;
        cards.leftBound = -4.5f;
        cards.rightBound = 4.5f;
        cards.yOffset = -4.2f;

        EnemyManager enemies = Root("EnemyManager").AddComponent<EnemyManager>();
        Metal metal = Enemy<Metal>(prefabs, EnemyType.Metal);
        metal.lightning = Effect("Lightning", "Bolt", prefabs);
        Explosive explosive = Enemy<Explosive>(prefabs, EnemyType.Explosive);
        explosive.explosion = Effect("Explosion", "Blast", prefabs);
        // Array order is Flesh, Fire, Water, Metal, Explosive.
        enemies.enemyPrefab = new[] { Enemy<Flesh>(prefabs, EnemyType.Flesh).gameObject, Enemy<Fiery>(prefabs, EnemyType.Fire).gameObject,
            Enemy<Watery>(prefabs, EnemyType.Water).gameObject, metal.gameObject, explosive.gameObject };
        enemies.enemyUIPrefab = Child("Enemy UI", prefabs, 0, 0, ui);
        // The UI template: a Health slider, plus a row of four status slots 20 below it.
        Child("Health", enemies.enemyUIPrefab, 0, 0, ui).AddComponent<Slider>();
        GameObject statusSlots = Child("StatusEffects", enemies.enemyUIPrefab, 0, -20, ui);
        string[] effects = { "Burning", "Soaked", "Corroding", "Shocked" };
        for (int i = 0; i < effects.Length; i++)
        {
            // Slots sit at x -30, -10, 10 and 30 (20 * i - 30). Each has a Fill image at 0, which
            // show prints as fill 0.
            Child("Fill", Child(effects[i], statusSlots, 20 * i - 30, 0, ui), 0, 0, ui).AddComponent<Image>().fillAmount = 0;
        }
        enemies.particleStatusEffect = Particles("Status Particles", prefabs);
        // One material per status, named and ordered like the slots.
        enemies.enemyStatusEffectMaterials = effects.Select(effect => new Material { name = effect }).ToArray();
        enemies.enemyStatusEffects = Sprites("Status", 4);

        GameObject canvas = Root("Canvas", true, ui);
        Child("Enemy Heal The Bars", canvas, 0, 0, ui);
        GameObject healthBar = Child("Castle Health", canvas, 800, 40, ui);
        // The castle's bar sits at (800, 40) on the canvas. Its Fill image is handed to
        // CastleManager as well.
        healthBar.AddComponent<Slider>();
        GameObject healthBarFill = Child("Fill", healthBar, 0, 0, ui);
        healthBarFill.AddComponent<Image>();

        // Across the screen, between where the enemies spawn (y about 5) and the hand.
        GameObject wall = Root("Castle Wall");
        wall.tag = "Castle Wall";
        wall.transform.position = new Vector3(0, -2.3f, 0);
        // 20 by 0.4 around (0, -2.3), so the collider spans x -10 to 10 and y -2.5 to -2.1.
        wall.AddComponent<BoxCollider2D>().size = new Vector2(20, 0.4f);
        Draw(wall, new Sprite { name = "Castle_0" });
        CastleManager castle = wall.AddComponent<CastleManager>();
        castle.healthBar = healthBar;
        castle.healthBarFill = healthBarFill;
        castle.healthColor = new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.green, 1) } };
        WakeAll();
    }

    /// <summary>
    /// A card's face: its own sprite and the icon, number and letter on it.
    /// </summary>
    private static GameObject CardFace(GameObject card)
    {
        Draw(card, null);
        Draw(Child("Icon", card, 0, 0.1f), null);
        // The number sits at the top left (-0.35, 0.55), the letter at the top right (0.35, 0.55)
        // and the icon 0.1 above the centre.
        Draw(Child("Number", card, -0.35f, 0.55f), null);
        Draw(Child("Letter", card, 0.35f, 0.55f), null);
        return card;
    }

    private static T Enemy<T>(GameObject prefabs, EnemyType type) where T : Enemy
    {
        // Named after the script type, for example Metal, with a sprite named Enemies_ followed by
        // the number of its EnemyType.
        GameObject enemy = Child(typeof(T).Name, prefabs);
        Draw(enemy, new Sprite { name = "Enemies_" + (int)type });
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        enemy.layer = LayerMask.NameToLayer("Enemies");
        enemy.tag = "Enemy";
        // The stub's AudioSource.Play prints this clip as "Sound: Hit".
        enemy.AddComponent<AudioSource>().clip = new AudioClip { name = "Hit" };
        T script = enemy.AddComponent<T>();
        // Set after AddComponent but still before any Awake, because the template sits under the
        // inactive Prefabs root and does not wake.
        script.enemyType = type;
        return script;
    }

    /// <summary>
    /// A root whose effect children are let loose where it is placed.
    /// </summary>
    private static GameObject Effect(string name, string part, GameObject prefabs)
    {
        GameObject effect = Child(name, prefabs);
        // The effect root holds one particle child, such as Bolt under Lightning.
        Particles(part, effect);
        return effect;
    }
}
