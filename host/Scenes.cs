// The host's scenes, built as Unity's loader would: objects and fields first, then Awake for all.
// A short reflection pass gives every unset public field of a component or GameObject type a child
// object named after the field; the table below adds what reflection cannot know.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using stageeditor;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code: Register maps scene names to builders, and each builder loads the
/// data files into Assets and Texts first, then creates its root objects through Add. Add runs the
/// hooks that Table registers for the component's type and its base types, then Fill gives each
/// still-empty public field a value. Fill creates child objects whose components pass through Add
/// again, so the whole tree grows from a few roots. The hook table is built on the first Add of a
/// game type and kept for later scenes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name becomes a one-sample, one-channel, 44100 Hz AudioClip in the SoundManager hook, so
    /// PlaySound finds clips by these names.
    /// </summary>
    static readonly string[] Clips = { "Click", "Bounce", "Hit", "HitStone", "Destroy", "Brick", "Coin", "Coins", "Count", "Shoot", "Die", "Item", "Unlock", "Succeed", "Upgrade", "Roll", "Swipe", "Beep" };
    static readonly string[] Effects = { "Destroy", "Hit", "HitStone", "Coin", "Die", "Sparkling", "Upgrade" };
    /// <summary>
    /// Filled by Table on the first Add of a game type and kept afterwards; a key matches the
    /// component's own type or any of its base types.
    /// </summary>
    static readonly Dictionary<Type, Action<Component>> Hooks = new Dictionary<Type, Action<Component>>();
    /// <summary>
    /// Keyed by the exact field type that Fill assigns, so every component with a BalanceData
    /// field, for example, shares one instance; LoadAssets refills it on each build.
    /// </summary>
    static readonly Dictionary<Type, object> Assets = new Dictionary<Type, object>();
    /// <summary>
    /// Keyed by the top-level names in Texts.json; Fill looks fields up by name with "Text"
    /// removed, so a GameTextSet field "playText" takes the set "play".
    /// </summary>
    static readonly Dictionary<string, GameTextSet> Texts = new Dictionary<string, GameTextSet>();
    /// <summary>
    /// The Main scene's command holder; the shop's social buttons look their command components up
    /// on it when clicked.
    /// </summary>
    static GameObject commands;

    public static void Register()
    {
        Engine.RegisterScene("Loader", BuildLoader);
        Engine.RegisterScene("Main", BuildMain);
        Engine.RegisterScene("StageEditor", BuildStageEditor);
    }

    static void BuildLoader()
    {
        Loader loader = (Loader)Add(new GameObject("Loader"), typeof(Loader));
        loader.MainSceneName = "Main";
    }

    static void BuildMain()
    {
        // Loaded before any Add, since the hooks and Fill read Assets and Texts.
        LoadAssets();
        commands = new GameObject("Commands");
        foreach (Type type in typeof(GameController).Assembly.GetTypes())
        {
            // A type qualifies when its name is "Do" or "On" followed by a capital:
            // "OnSkinFacebookClicked" does, a name like "Door" does not. These components are
            // added directly, so they get no hooks and no Fill.
            if (typeof(MonoBehaviour).IsAssignableFrom(type) && (type.Name.StartsWith("Do") || type.Name.StartsWith("On")) && char.IsUpper(type.Name[2]))
            {
                commands.AddComponent(type);
            }
        }
        // Its hook builds the prefabs, and Fill makes a child for every empty component field,
        // recursively.
        GameController controller = (GameController)Add(new GameObject("GameController"), typeof(GameController));
        // The side walls stand at x = ±5.9, one unit wide and 40 tall; the top wall spans 12 units
        // at y = 10.1.
        Wall("LeftWall", new Vector2(-5.9f, 0f), new Vector2(1f, 40f)).gameObject.AddComponent<SideBlocker>();
        Wall("RightWall", new Vector2(5.9f, 0f), new Vector2(1f, 40f)).gameObject.AddComponent<SideBlocker>();
        Wall("TopWall", new Vector2(0f, 10.1f), new Vector2(12f, 1f));
        // The dead zone is a 30 by 2 collider at y = -8.5; as a trigger it reports what enters
        // instead of stopping it.
        BoxCollider2D dead = Wall("DeadZone", new Vector2(0f, -8.5f), new Vector2(30f, 2f));
        dead.isTrigger = true;
        dead.gameObject.AddComponent<DeadZone>();
    }

    static void BuildStageEditor()
    {
        LoadAssets();
        // UIButton finds this SoundManager by search, since this scene has no GameController.
        Add(new GameObject("SoundManager"), typeof(SoundManager));
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.orthographicSize = 9.6f;
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.gameObject.AddComponent<OrthoCameraFitter>();
        Add(new GameObject("StageEditor"), typeof(StageEditor));
    }

    static BoxCollider2D Wall(string name, Vector2 position, Vector2 size)
    {
        BoxCollider2D box = new GameObject(name).AddComponent<BoxCollider2D>();
        box.transform.position = position;
        box.size = size;
        return box;
    }

    static void LoadAssets()
    {
        // Cleared first so a rebuilt scene reads fresh instances from the data files rather than
        // keeping the previous build's.
        Assets.Clear();
        Texts.Clear();
        Assets[typeof(BalanceData)] = Asset<BalanceData>("BalanceData.json");
        Assets[typeof(ChallengeData)] = Asset<ChallengeData>("ChallengeData.json");
        Assets[typeof(BlockColorData)] = Asset<BlockColorData>("BlockColorData.json");
        Assets[typeof(LeaderboardData)] = Asset<LeaderboardData>("Leaderboard.json");
        GameFontData fonts = ScriptableObject.CreateInstance<GameFontData>();
        // Each property of Fonts.json names a GameFontData field and gives the font asset's name;
        // a name that matches no field leaves GetField null, and SetValue then throws.
        foreach (JsonProperty font in Json("Fonts.json").EnumerateObject())
        {
            TMP_FontAsset asset = ScriptableObject.CreateInstance<TMP_FontAsset>();
            asset.name = font.Value.GetString();
            typeof(GameFontData).GetField(font.Name).SetValue(fonts, asset);
        }
        Assets[typeof(GameFontData)] = fonts;
        foreach (JsonProperty text in Json("Texts.json").EnumerateObject())
        {
            GameTextSet set = ScriptableObject.CreateInstance<GameTextSet>();
            JsonUtility.FromJsonOverwrite(text.Value.GetRawText(), set);
            set.name = text.Name;
            Texts[text.Name] = set;
        }
        List<SkinData> skins = new List<SkinData>();
        // Every skin gets blank sprites named after its id, e.g. the id "Basic" gives "Basic
        // Head", "Basic Large", "Basic Body1" and "Basic Body2".
        foreach (JsonElement element in Json("Skins.json").EnumerateArray())
        {
            SkinData skin = ScriptableObject.CreateInstance<SkinData>();
            JsonUtility.FromJsonOverwrite(element.GetRawText(), skin);
            skin.name = skin.id;
            skin.headSprite = Blank(skin.id + " Head");
            skin.largeSprite = Blank(skin.id + " Large");
            skin.bodySprites = new[] { Blank(skin.id + " Body1"), Blank(skin.id + " Body2") };
            skins.Add(skin);
        }
        Assets[typeof(SkinData[])] = skins.ToArray();
        List<QualityDataBase> qualities = new List<QualityDataBase>();
        foreach (JsonElement element in Json("Qualities.json").EnumerateArray())
        {
            QualityData quality = ScriptableObject.CreateInstance<QualityData>();
            JsonUtility.FromJsonOverwrite(element.GetRawText(), quality);
            qualities.Add(quality);
        }
        // Stored under the base-type array so Fill matches fields declared as QualityDataBase[].
        Assets[typeof(QualityDataBase[])] = qualities.ToArray();
        Assets[typeof(ProductData[])] = new[] { Asset<ProductData>("Product.json") };
    }

    static JsonElement Json(string file)
    {
        return JsonDocument.Parse(File.ReadAllText(Path.Combine(Game.DataFolder, file))).RootElement;
    }

    static T Asset<T>(string file) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        // JsonUtility overwrites the fields named in the file and leaves the rest as
        // CreateInstance set them.
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(Game.DataFolder, file)), asset);
        return asset;
    }

    static Sprite Blank(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(64, 64, TextureFormat.RGB24, false), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static GameObject Child(Component owner, string name)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the child's local position, rotation and scale at their defaults
        // relative to the owner.
        go.transform.SetParent(owner.transform, false);
        return go;
    }

    // Adds a component, then fills its fields and runs the table's hook for its type.
    static Component Add(GameObject go, Type type)
    {
        // Reuses a component of the type already on the object, so Add on a component made earlier
        // runs its hooks and Fill without replacing it.
        Component c = go.GetComponent(type) ?? go.AddComponent(type);
        // Components from other assemblies, such as engine or UI ones, get neither hooks nor Fill.
        if (type.Assembly != typeof(GameController).Assembly)
        {
            return c;
        }
        if (Hooks.Count == 0)
        {
            Table();
        }
        // Walks from the type through its base classes, so a hook for a base type also runs for
        // derived ones, the most derived first. Hooks run before Fill, so fields they set are no
        // longer empty and Fill keeps them.
        for (Type t = type; t != null; t = t.BaseType)
        {
            if (Hooks.TryGetValue(t, out Action<Component> before))
            {
                before(c);
            }
        }
        Fill(c);
        return c;
    }

    static void Fill(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            object value = f.GetValue(c);
            // Skips non-serialized fields, fields already holding a value and targetBlock; a
            // destroyed UnityEngine.Object compares equal to null, so it counts as empty.
            if (f.IsNotSerialized || value != null && !(value is UnityEngine.Object o && o == null) || f.Name == "targetBlock")
            {
                continue;
            }
            Type t = f.FieldType;
            if (t == typeof(GameObject))
            {
                f.SetValue(c, t.Name == f.Name ? null : Child(c, f.Name));
            }
            else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
            {
                // A button, body or group on the object itself serves its own fields; images and
                // texts are children of their own.
                Component same = typeof(Transform).IsAssignableFrom(t) || typeof(Graphic).IsAssignableFrom(t) ? null : c.GetComponent(t);
                // A new child named after the field gets the component through Add, so its own
                // hooks and fields are built in turn; e.g. an empty Fader field "fader" becomes a
                // child "fader" holding a filled Fader.
                f.SetValue(c, same ?? Add(Child(c, f.Name), t));
            }
            else if (t == typeof(Sprite))
            {
                f.SetValue(c, Blank(f.Name));
            }
            else if (t == typeof(Material))
            {
                f.SetValue(c, new Material((Shader)null) { name = f.Name });
            }
            else if (t == typeof(GameTextSet) && Texts.TryGetValue(f.Name.Replace("Text", string.Empty), out GameTextSet text))
            {
                f.SetValue(c, text);
            }
            else if (Assets.TryGetValue(t, out object asset))
            {
                // Any other field whose exact type is an Assets key gets that shared asset; types
                // matching nothing stay null.
                f.SetValue(c, asset);
            }
        }
    }

    // A prefab: a template outside the scene, with its components filled.
    static GameObject Prefab(string name, string tag, params Type[] types)
    {
        // Components are added in the order given, so a later one's Fill can reuse an earlier one
        // on the same object, as Snake can with the SpriteRenderer added before it.
        GameObject go = Engine.MakeTemplate(new GameObject(name));
        go.tag = tag;
        foreach (Type type in types)
        {
            Add(go, type);
        }
        return go;
    }

    static T Body<T>(GameObject go, float gravity, bool trigger) where T : Collider2D
    {
        // A gravity scale of 0 means gravity does not pull the body; 0.5 pulls it at half
        // strength.
        go.AddComponent<Rigidbody2D>().gravityScale = gravity;
        T collider = go.AddComponent<T>();
        collider.isTrigger = trigger;
        return collider;
    }

    static void Hook<T>(Action<T> hook) where T : Component
    {
        Hooks[typeof(T)] = c => hook((T)c);
    }

    // What reflection cannot know: prefab contents and tags, colliders, bodies, data, and the
    // components and wiring that Unity's inspector would hold.
    static void Table()
    {
        Hook<GameController>(g =>
        {
            g.transform.position = Vector3.zero;
            g.skinDatas = (SkinData[])Assets[typeof(SkinData[])];
            g.snakePrefab = Prefab("Snake", "Snake", typeof(SpriteRenderer), typeof(Snake));
            // The snake has no gravity; items fall at half gravity and pass through things as
            // 0.4-radius triggers; bullets are 0.2 by 0.4 boxes without gravity.
            Body<CircleCollider2D>(g.snakePrefab, 0f, false).radius = 0.25f;
            g.itemPrefab = Prefab("Item", "Item", typeof(SpriteRenderer), typeof(Item));
            Body<CircleCollider2D>(g.itemPrefab, 0.5f, true).radius = 0.4f;
            g.bulletPrefab = Prefab("Bullet", "Bullet", typeof(Bullet));
            Body<BoxCollider2D>(g.bulletPrefab, 0f, false).size = new Vector2(0.2f, 0.4f);
        });
        // The hook runs for each added Snake, including the one on the template made just above,
        // which gets its own SnakePart prefab.
        Hook<Snake>(s => s.snakePartPrefab = Prefab("SnakePart", "Untagged", typeof(SpriteRenderer), typeof(SnakePart)));
        Hook<AdsManager>(a => a.adsMediator = a.gameObject.AddComponent<HeyzapMediator>());
        Hook<DataManager>(d => d.playerDataType = new TypeReferences.ClassTypeReference(typeof(PlayerData)));
        Hook<PurchaseManager>(p =>
        {
            p.productDatas = (ProductData[])Assets[typeof(ProductData[])];
            // No validation service here: the setting points at this machine, and the check stays on.
            p.verifyUrliOS = p.verifyUrlAndroid = "http://127.0.0.1:8765/verify";
            p.remoteValidationIOS = p.remoteValidationAndroid = true;
        });
        Hook<QualityManager>(q => q.qualityDatas = (QualityDataBase[])Assets[typeof(QualityDataBase[])]);
        Hook<SoundManager>(s => s.clips = Array.ConvertAll(Clips, n => AudioClip.Create(n, 1, 1, 44100, false)));
        Hook<EffectManager>(e => e.effectPrefabs = Array.ConvertAll(Effects, n => Prefab(n, "Untagged", typeof(ParticleSystem), typeof(Effect))));
        Hook<GameCamera>(c =>
        {
            c.tag = "MainCamera";
            c.transform.position = new Vector3(0f, 0f, -10f);
            c.GetComponent<Camera>().orthographicSize = 9.6f;
        });
        Hook<Bar>(b =>
        {
            // Just under the floor blocks sink to (-3.7), high enough to catch items before Item drops them at -4.3.
            b.transform.position = new Vector3(0f, -4.5f, 0f);
            b.gameObject.AddComponent<SpriteRenderer>();
            b.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        });
        Hook<BlockHolder>(h =>
        {
            // Blocks are solid 1.4 by 1.4 boxes; upgrades and coins are triggers, so they report
            // contact without blocking.
            h.transform.position = new Vector3(-4.56f, 8.4f, 0f);
            h.squareBlockPrefab = BlockPrefab(Block.BlockType.SquareBlock);
            h.octaBlockPrefab = BlockPrefab(Block.BlockType.OctaBlock);
            h.stoneBlockPrefab = Prefab("StoneBlock", "Untagged", typeof(StoneBlock));
            h.stoneBlockPrefab.AddComponent<BoxCollider2D>().size = new Vector2(1.4f, 1.4f);
            h.upgradePrefab = Prefab("Upgrade", "Untagged", typeof(Upgrade));
            h.upgradePrefab.AddComponent<CircleCollider2D>().isTrigger = true;
            h.coinPrefab = Prefab("Coin", "Untagged", typeof(Coin));
            h.coinPrefab.AddComponent<CircleCollider2D>().isTrigger = true;
        });
        Hook<UI>(ui => ui.fader = (Fader)Add(Child(ui, "fader"), typeof(Fader)));
        Hook<CoinUI>(c =>
        {
            c.receivedCoinText = Child(c, "receivedCoinText").AddComponent<TextMeshProUGUI>();
            c.receivedCoinText.gameObject.AddComponent<CanvasGroup>();
        });
        Hook<HomeUI>(h =>
        {
            GameObject title = Child(h, "title");
            h.title = title.AddComponent<Image>();
            Add(title, typeof(Title));
            ((GameTextComponent)Add(Child(h, "playLabel"), typeof(GameTextComponent))).gameTextSet = Texts["play"];
            // The GameFontComponent's object is searched for a TextMeshProUGUI; if none was added,
            // bestScore stays null.
            h.bestScore = Add(Child(h, "bestScore"), typeof(GameFontComponent)).GetComponent<TextMeshProUGUI>();
        });
        Hook<ButtonHolder>(b =>
        {
            // Each button object carries a UIButton plus the named behaviour component.
            b.freeGiftButton = UIButton(b, "freeGiftButton", typeof(FreeGiftButton));
            b.shopButton = UIButton(b, "shopButton", typeof(ShopButton));
            b.soundButton = UIButton(b, "soundButton", typeof(SoundButton));
            b.hapticButton = UIButton(b, "hapticButton", typeof(HapticButton));
        });
        Hook<UIButton>(b =>
        {
            if (b.GetComponent<Image>() == null)
            {
                b.gameObject.AddComponent<Image>();
            }
        });
        Hook<QuickItemUI>(q =>
        {
            QuickButton(q, "barModeButton", QuickItemType.LongBody, Item.ItemType.Bar);
            QuickButton(q, "shootModeButton", QuickItemType.RewardedVideo, Item.ItemType.Shoot);
            QuickButton(q, "feverModeButton", QuickItemType.RewardedVideo, Item.ItemType.Fever);
            QuickButton(q, "snakeItemButton", QuickItemType.RewardedVideo, Item.ItemType.Snake);
        });
        Hook<ResultUI>(r =>
        {
            // Pairs of field name and shown text, read two at a time: i = 0 sets the field
            // newRecord to "NEW RECORD", i = 2 sets successText to "SUCCESS".
            string[] labels = { "newRecord", "NEW RECORD", "successText", "SUCCESS", "failedText", "FAILED", "nextText", "NEXT", "retryText", "RETRY" };
            for (int i = 0; i < labels.Length; i += 2)
            {
                TextMeshProUGUI text = Child(r, labels[i]).AddComponent<TextMeshProUGUI>();
                text.text = labels[i + 1];
                typeof(ResultUI).GetField(labels[i]).SetValue(r, text);
            }
        });
        Hook<CoinReceiverUI>(r => r.coins = Many<CoinReceiverCoin>(r, "coin", 5, typeof(Image)));
        Hook<DailyRewardUI>(d => d.rewardItems = Many<RewardItem>(d, "rewardItem", 5));
        Hook<TierIndicator>(t => t.tierObjectSets = Array.ConvertAll(new[] { SkinTier.Tier1, SkinTier.Tier2, SkinTier.Tier3 },
            tier => new TierObjectSet { skinTier = tier, tierObject = Child(t, tier.ToString()) }));
        Hook<SwipeListener>(s => s.deadzoneRatio = new Vector2(0.25f, 0.25f));
        Hook<ShopUI>(s =>
        {
            // The listener looks the command up on the commands object at click time, so the Main
            // scene's command holder must exist by then.
            Child(s, "facebookButton").AddComponent<Button>().onClick.AddListener(() => commands.GetComponent<OnSkinFacebookClicked>().Execute());
            Child(s, "instagramButton").AddComponent<Button>().onClick.AddListener(() => commands.GetComponent<OnSkinInstagramClicked>().Execute());
        });
        Hook<ShopCategoryHolder>(h => h.ShopCategoryPrefab = Prefab("ShopCategory", "Untagged", typeof(ShopCategory)));
        Hook<ShopCategory>(c => c.skinItemPrefab = Prefab("SkinItem", "Untagged", typeof(SkinItem)));
        Hook<ChallengeItemHolder>(h => h.challengeItemPrefab = Prefab("ChallengeItem", "Untagged", typeof(ChallengeItem)));
        Hook<PauseUI>(p => Child(p, "tapText").AddComponent<CanvasGroup>().gameObject.AddComponent<CanvasGroupBlinker>());
        Hook<SkinPopupUI>(p => Child(p, "shine").AddComponent<TransformRotater>().axis = TransformAxis.Z);
        Hook<StageEditor>(e => e.stageBlockHolder = (StageBlockHolder)Add(new GameObject("StageBlockHolder"), typeof(StageBlockHolder)));
        Hook<StageBlockHolder>(h =>
        {
            // The cursor (a child) and the items line up with the pointer's cells: 7 x 12.8 of the screen.
            h.transform.position = new Vector3(-4.56f, 8.85f, 0f);
            h.holder = new GameObject("holder");
            h.holder.transform.position = h.transform.position;
            h.squarePrefab = EditorItem(BlockType.Square);
            h.octaPrefab = EditorItem(BlockType.Octa);
            h.coinPrefab = EditorItem(BlockType.Coin);
            h.upgradePrefab = EditorItem(BlockType.Upgrade);
        });
        Hook<ItemChooser>(c =>
        {
            c.transform.position = new Vector3(-2.4f, -7f, 0f);
            BlockType[] types = { BlockType.Square, BlockType.Octa, BlockType.Coin, BlockType.Upgrade };
            for (int i = 0; i < types.Length; i++)
            {
                ChooserItem item = Child(c, types[i].ToString().ToLower()).AddComponent<ChooserItem>();
                item.blockType = types[i];
                item.index = i;
                // Items sit ItemChooser.SPACING apart along x, with index 0 to 3, each with a 1.2
                // by 1.2 collider.
                item.transform.localPosition = new Vector3(ItemChooser.SPACING * i, 0f, 0f);
                item.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
                // The lowercase type name is both the child's name and the ItemChooser field that
                // receives it: BlockType.Coin makes the child "coin", stored in the field coin.
                typeof(ItemChooser).GetField(item.name).SetValue(c, item);
            }
        });
    }

    static GameObject BlockPrefab(Block.BlockType type)
    {
        GameObject go = Prefab(type.ToString(), "Untagged", typeof(Block));
        go.GetComponent<Block>().blockType = type;
        go.AddComponent<BoxCollider2D>().size = new Vector2(1.4f, 1.4f);
        return go;
    }

    static GameObject EditorItem(BlockType type)
    {
        GameObject go = Prefab(type.ToString(), "Untagged", typeof(StageEditorItem));
        go.GetComponent<StageEditorItem>().blockType = type;
        // The prefab shows the number a placed item starts with.
        go.GetComponent<StageEditorItem>().text.text = type == BlockType.Coin ? string.Empty : type == BlockType.Upgrade ? "x5" : "5";
        return go;
    }

    static UIButton UIButton(Component owner, string name, Type extra)
    {
        GameObject go = Child(owner, name);
        // The UIButton is added first, so its hook gives the object an Image before the extra
        // component is added.
        UIButton button = (UIButton)Add(go, typeof(UIButton));
        Add(go, extra);
        return button;
    }

    static void QuickButton(QuickItemUI ui, string name, QuickItemType quickType, Item.ItemType itemType)
    {
        GameObject go = Child(ui, name);
        // Button, CanvasGroup and QuickItemButton are added directly so the quick and item types
        // are set before Add, which finds this QuickItemButton and runs its hooks and Fill on it
        // instead of adding another.
        go.AddComponent<Button>();
        go.AddComponent<CanvasGroup>();
        QuickItemButton button = go.AddComponent<QuickItemButton>();
        button.quickItemType = quickType;
        button.itemType = itemType;
        Add(go, typeof(QuickItemButton));
        typeof(QuickItemUI).GetField(name).SetValue(ui, go.GetComponent<Button>());
    }

    static T[] Many<T>(Component owner, string name, int count, params Type[] extra) where T : Component
    {
        T[] items = new T[count];
        for (int i = 0; i < count; i++)
        {
            // Children are named with the prefix plus the index, e.g. "rewardItem0" to
            // "rewardItem4"; extra components are added before Add runs the item's hooks and Fill.
            GameObject go = Child(owner, name + i);
            foreach (Type type in extra)
            {
                go.AddComponent(type);
            }
            items[i] = (T)Add(go, typeof(T));
        }
        return items;
    }
}
