/*
 * The scene a Unity build of this game loads: the managers, camera, player, street and every menu with its
 * widgets, public widget fields given a child object named after the field. Art is a blank placeholder: an
 * empty GameObject with the children that the code looks up. Registers what Resources.Load is asked for
 * and the street cell prefab.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Build must run once, on a fresh scene, before any lookup: Session calls it after
/// PlayerLoop.Reset, and later commands find objects by the names given here.
/// </summary>
public static class Scene
{
    /// <summary>
    /// These are the costume enum's names in declaration order. They name the Costumes/ and
    /// CostumeDeath/ prefabs, size the costume menu's tokens and fill the death menu's
    /// costumeNames.
    /// </summary>
    private static readonly string[] Costumes = Enum.GetNames(typeof(GranRunCharacters.CharacterNames));
    /// <summary>
    /// Fill only touches fields declared in this assembly, and Session resolves class names against
    /// it.
    /// </summary>
    internal static readonly Assembly GameAssembly = typeof(NMenuManager).Assembly;

    // Widgets that the code hides by hiding a parent: menu, parent, its children.
    private static readonly string[][] Nested =
    {
        new[] { "MenuCostume", "BuyButtonSprite", "BuyButtonHandler" },
        new[] { "MenuCostume", "MoneyParent", "CoinLabel" },
        new[] { "MenuDailyTask", "ReturnTomorrowParentObject",
            "ReturnTomorrowRewardSprite", "ReturnTomorrowAmountLabel", "ReturnTomorrowIconSprite" },
        new[] { "MenuDeath", "StoreItemsAvailableParent", "StoreItemsAvailableLabel" },
    };

    public static void Build()
    {
        // Registered under "version" before any component exists, so it can be loaded from the
        // start.
        Resources.Register("version", new TextAsset("1"));
        foreach (string costume in Costumes)
        {
            // Each costume prefab carries a charBoughtSprite child with a UISprite; the
            // CostumeDeath versions are bare.
            Prefab("Costumes/" + costume, go => Child(go, "charBoughtSprite").AddComponent<UISprite>());
            Prefab("CostumeDeath/" + costume, null);
        }

        // The object is built inactive so its components get Awake only on activation, after
        // CameraManager has been given its MainCamera.
        GameObject camera = Inactive("Main Camera");
        Camera mainCamera = camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<csSmoothFollow>();
        camera.AddComponent<CameraManager>().MainCamera = mainCamera;
        camera.SetActive(true);

        GameObject audio = Inactive("AudioManager");
        // Fill gives each public AudioSource field a child named after the field, and each
        // AudioClip a blank clip, all before Awake runs.
        Fill(audio.AddComponent<AudioManager>(), audio);
        audio.SetActive(true);

        new GameObject("UIRoot").AddComponent<UIRoot>();
        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("GamePlayer").AddComponent<GamePlayer>();
        new GameObject("NotificationReciver").AddComponent<NotificationReciver>();
        // The component is added to an active object, so its Awake runs at once; the collectable
        // prefab is stored afterwards.
        new GameObject("csGranRun").AddComponent<csGranRun>().PickupPrefabs.CollectablesCharacterPrefab = Prefab("Pickups/Collectable", null);

        GameObject houseAds = Inactive("AVHouseAdManager");
        // Only active adverts are handed out by slot, so OfferWallAd2 resolves to null; the
        // offer-wall entries hold '#'-separated fields.
        houseAds.AddComponent<AVHouseAdManager>().Adverts = new[]
        {
            new AVHouseAd { active = true, slotId = "DeathScreenPopup", adURL = "com.example.housead" },
            new AVHouseAd { active = true, slotId = "OfferWallAd1", adURL = "Try Game One#Install it and open it once#200#com.example.gameone" },
            new AVHouseAd { active = false, slotId = "OfferWallAd2", adURL = "Try Game Two#Install it and open it once#0#com.example.gametwo" },
        };
        houseAds.SetActive(true);

        GameObject characters = Inactive("GranRunCharacters");
        GranRunCharacters granRunCharacters = characters.AddComponent<GranRunCharacters>();
        // There is one CharacterData per enum value, each with a bare child named after the value
        // as its model.
        foreach (GranRunCharacters.CharacterNames name in Enum.GetValues(typeof(GranRunCharacters.CharacterNames)))
        {
            granRunCharacters.Characters.Add(new GranRunCharacters.CharacterData { characterName = name, model = Child(characters, name.ToString()) });
        }
        characters.SetActive(true);

        GameObject icons = Inactive("GameIcons");
        GameIcons gameIcons = icons.AddComponent<GameIcons>();
        gameIcons.DeathScreenIcons = Child(icons, "DeathScreenIcons");
        // The icons holder starts hidden under an active GameIcons object.
        gameIcons.DeathScreenIcons.SetActive(false);
        icons.SetActive(true);

        // The manager stays inactive until every menu field below is assigned, so its Awake runs
        // only after all are set.
        GameObject managerObject = Inactive("NMenuManager");
        NMenuManager manager = managerObject.AddComponent<NMenuManager>();
        manager.PlayMenu = Menu<MenuPlay>(play =>
        {
            // These fields are set here, so Fill, which skips fields that are already set, leaves
            // them alone.
            play.ResumeCountdownParent = Child(play.Panel, "ResumeCountdownParent");
            play.ResumeCountdownLabel = Child(play.ResumeCountdownParent, "ResumeCountdownLabel").AddComponent<UILabel>();
        });
        manager.PauseMenu = Menu<MenuPause>(null);
        manager.StoreMenu = Menu<MenuStore>(null);
        manager.CostumeMenu = Menu<MenuCostume>(costume =>
        {
            costume.Characters = granRunCharacters;
            costume.tokenObject = Child(costume.Panel, "tokenObject").transform;
            // There is one token per costume, named Token0 up to Token(n-1), all under
            // tokenObject.
            costume.tokenObjects = new GameObject[Costumes.Length];
            for (int i = 0; i < Costumes.Length; i++)
            {
                costume.tokenObjects[i] = Child(costume.tokenObject.gameObject, "Token" + i);
            }
            costume.SelectionDotGrid = Child(costume.Panel, "SelectionDotGrid").AddComponent<UIGrid>();
            costume.SelectionDotGrid.cellWidth = 40;
            costume.SelectionDots.Add(Child(costume.SelectionDotGrid.gameObject, "Dot").AddComponent<UISprite>());
        });
        manager.DeathMenu = Menu<MenuDeath>(death =>
        {
            death.gameIcons = gameIcons;
            death.Characters = granRunCharacters;
            death.costumeNames = Costumes;
        });
        manager.OptionsMenu = Menu<MenuOptions>(null);
        manager.DailyTaskMenu = Menu<MenuDailyTask>(null);
        manager.OfferWallMenu = Menu<MenuOfferWall>(offerWall =>
        {
            offerWall.musicSource = camera.GetComponent<AudioSource>();
            // Four tile prefabs are registered, each under Prefabs/OfferTile plus its name; the
            // two coin tiles share eRewardType.Coins.
            offerWall.RandomOfferTilePrefab = OfferTile("Random", OfferWallSlot.eRewardType.Random);
            offerWall.GemOfferTilePrefab = OfferTile("Gem", OfferWallSlot.eRewardType.Gems);
            offerWall.CoinOfferTilePrefabFacebook = OfferTile("CoinFacebook", OfferWallSlot.eRewardType.Coins);
            offerWall.CoinOfferTilePrefabTwitter = OfferTile("CoinTwitter", OfferWallSlot.eRewardType.Coins);
        });
        manager.MysteryBoxMenu = Menu<MenuMysteryBox>(null);
        manager.PromotionMenu = Menu<MenuPromotion>(null);
        manager.ResourcePackPromoMenu = Menu<MenuResourcePackPromo>(null);
        manager.CollectablesMenu = Menu<MenuCollectables>(null);
        managerObject.SetActive(true);

        GameObject street = Inactive("AGR2GameManager");
        AGR2GameManager game = street.AddComponent<AGR2GameManager>();
        // The street manager gets the Gran and ground prefabs and the camera before its Awake
        // runs.
        game.PrefabGran = Prefab("Prefabs/Gran", null);
        game.PrefabStreetGround = Prefab("Prefabs/StreetGround", null);
        game.MainCamera = mainCamera;
        street.SetActive(true);

        // Session.Cell clones this prefab from this path for each cell command.
        Prefab("Prefabs/Cell", cell =>
        {
            cell.AddComponent<CarSceneryObjectManager>().CarMeshPrefab = Prefab("Prefabs/Car", null);
            // Two collision areas with the given length and lean ranges; only the first is
            // jumpable.
            cell.AddComponent<CellCollisionManager>().CollisionAreas = new[]
            {
                new CellCollisionArea { LengthStart = 0.2f, LengthEnd = 0.5f, LeanStart = -0.1f, LeanEnd = 0.1f, Jumpable = true },
                new CellCollisionArea { LengthStart = -1f, LengthEnd = 2f, LeanStart = 1f, LeanEnd = -1f },
            };
            Child(cell, "Scenery").AddComponent<CellSceneryObject>().SpawnChance = 50;
        });
    }

    /// <summary>
    /// Creating the object inactive defers Awake, for components added later, until
    /// SetActive(true).
    /// </summary>
    private static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // A prefab is an asset: registered, it leaves the scene, and its clones come out active.
    private static GameObject Prefab(string path, Action<GameObject> build)
    {
        // The object takes the last path segment as its name: Prefabs/Cell gives Cell. A path with
        // no slash is kept whole, since LastIndexOf gives -1 and Substring starts at 0.
        GameObject go = Inactive(path.Substring(path.LastIndexOf('/') + 1));
        // build runs while the object is inactive, so components it adds get Awake only on the
        // activation below.
        build?.Invoke(go);
        Resources.Register(path, go);
        go.SetActive(true);
        return go;
    }

    private static GameObject OfferTile(string name, OfferWallSlot.eRewardType rewardType)
    {
        // Each tile carries an OfferWallSlot with the reward type, a button handler, two labels,
        // an icon, a texture, a hidden Tick and a bare TileLoadIcon.
        return Prefab("Prefabs/OfferTile" + name, tile =>
        {
            tile.AddComponent<OfferWallSlot>().RewardType = rewardType;
            tile.AddComponent<ButtonEventHandler>();
            Child(tile, "TitleLabel").AddComponent<UILabel>();
            Child(tile, "InfoLabel").AddComponent<UILabel>();
            Child(tile, "TileIcon").AddComponent<UISprite>();
            Child(tile, "TileTexture").AddComponent<UITexture>();
            Child(tile, "Tick").SetActive(false);
            Child(tile, "TileLoadIcon");
        });
    }

    private static T Menu<T>(Action<T> setUp) where T : IMenu
    {
        // The root is named after the menu class, and the Nested table is matched against that
        // name.
        GameObject root = Inactive(typeof(T).Name);
        T menu = root.AddComponent<T>();
        menu.Panel = Child(root, "Panel");
        // setUp runs before Fill, so fields it assigns are non-null and Fill keeps them.
        setUp?.Invoke(menu);
        Fill(menu, menu.Panel);
        // After Fill, every widget is a direct child of Panel. This loop moves each listed child
        // under its listed parent, so MenuCostume's CoinLabel ends up under MoneyParent. Both
        // names must already be direct children of Panel for transform.Find to see them, so Fill
        // has to come first.
        foreach (string[] nest in Nested.Where(n => n[0] == root.name))
        {
            foreach (string child in nest.Skip(2))
            {
                menu.Panel.transform.Find(child).parent = menu.Panel.transform.Find(nest[1]);
            }
        }
        // The menu is activated last, so its Awake sees Panel and every widget field set.
        root.SetActive(true);
        return menu;
    }

    /// <summary>
    /// A store product is a button child holding four labels and three sprites under fixed names;
    /// only ParentObject is set on the returned object.
    /// </summary>
    private static MenuStore.StoreProduct StoreProduct(GameObject panel, string name)
    {
        GameObject product = Child(panel, name);
        product.AddComponent<ButtonEventHandler>();
        foreach (string label in new[] { "ItemDescriptionLabel", "PriceLabel", "QuantityLabel", "UpgradeTextSprite" })
        {
            Child(product, label).AddComponent<UILabel>();
        }
        foreach (string sprite in new[] { "UpgradeBarSprite", "CoinIconSprite", "Green Background" })
        {
            Child(product, sprite).AddComponent<UISprite>();
        }
        return new MenuStore.StoreProduct { ParentObject = product };
    }

    // Gives each empty public widget field of the game's own types a child named after the field, and each
    // audio clip a blank clip.
    private static void Fill(object target, GameObject holder)
    {
        // Only public instance fields are visited; for AudioManager this turns SoundEffectSource
        // into a child named SoundEffectSource with an AudioSource.
        foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Fields from base classes in other assemblies, and fields the caller already set, are
            // skipped.
            if (field.DeclaringType.Assembly != GameAssembly || field.GetValue(target) != null)
            {
                continue;
            }
            if (type == typeof(GameObject))
            {
                field.SetValue(target, Child(holder, field.Name));
            }
            else if (type == typeof(Transform))
            {
                // Transform is tested before Component because it is one and AddComponent cannot
                // add it; the child's own transform is used instead.
                field.SetValue(target, Child(holder, field.Name).transform);
            }
            else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                // Abstract component types are left null, since AddComponent needs a concrete
                // type.
                Component widget = Child(holder, field.Name).AddComponent(type);
                if (widget is UITweener tween)
                {
                    // Tweens start disabled so they do not play as soon as the menu activates.
                    tween.enabled = false;
                }
                field.SetValue(target, widget);
            }
            else if (type == typeof(AudioClip))
            {
                field.SetValue(target, new AudioClip());
            }
            else if (type == typeof(MenuStore.StoreProduct))
            {
                field.SetValue(target, StoreProduct(holder, field.Name));
            }
            else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute)) && type.Assembly == GameAssembly)
            {
                // A serializable game class becomes a new instance with its own child object. A
                // public ParentObject field, if the class has one, gets that child, and the
                // instance's own fields are filled under it in turn.
                object group = Activator.CreateInstance(type);
                GameObject groupObject = Child(holder, field.Name);
                type.GetField("ParentObject")?.SetValue(group, groupObject);
                Fill(group, groupObject);
                field.SetValue(target, group);
            }
        }
    }
}
