// The host's scene: what the scene file would hold, built again on each load, and the rig that
// stands in for the animation clips.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using Unity.Entities;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Build sets these, and the host reads them to send clicks and to print status.
    /// </summary>
    public static UIData ui;
    public static GameData game;
    public static PlayerTag player;
    public static List<EnemyTag> enemies = new List<EnemyTag>();

    /// <summary>
    /// One entry per character, added by Character and read by Rig on every frame.
    /// </summary>
    static readonly List<(Transform body, Animator anim, Transform muzzle, CharacterPartData[] parts)> rigs =
        new List<(Transform, Animator, Transform, CharacterPartData[])>();
    /// <summary>
    /// Until a system sets this float, GetFloat gives 0, so the muzzle points straight along its
    /// character.
    /// </summary>
    static readonly int aimAngle = Animator.StringToHash("AimAngle");

    public static void Load()
    {
        // Build is handed over here rather than called, so the fields above stay unset until it
        // runs.
        SceneManager.Register(Build);
    }

    /// <summary>
    /// One frame: the rig, then the engine's frame.
    /// </summary>
    public static void Frame(World world)
    {
        // Rig runs first, so this frame's systems see the muzzles and parts placed from the
        // AimAngle and positions that the previous frame left.
        Rig();
        world.Update();
    }

    /// <summary>
    /// A button that isn't interactable ignores the click.
    /// </summary>
    public static void Click(Button button)
    {
        if (button.interactable)
        {
            button.onClick.Invoke();
        }
    }

    static void Build()
    {
        // Emptied first, so a second build holds only the new objects, not those of an earlier
        // load.
        rigs.Clear();
        enemies.Clear();
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // An orthographic size of 5 shows 5 units above and 5 below the camera's centre.
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.transform.position = new Vector3(0, 0, -10);

        // The player stands at x = -5 facing +x. Each enemy is turned 180° about y, so its right
        // axis points to -x, toward the player.
        player = Character("Player", new Vector3(-5, 0, 0), Quaternion.identity).GetComponent<PlayerTag>();
        enemies.Add(Character("Enemy1", new Vector3(0, -2, 0), Quaternion.Euler(0, 180, 0)).GetComponent<EnemyTag>());
        enemies.Add(Character("Enemy2", new Vector3(2.5f, 1.5f, 0), Quaternion.Euler(0, 180, 0)).GetComponent<EnemyTag>());
        enemies.Add(Character("Enemy3", new Vector3(5, -0.5f, 0), Quaternion.Euler(0, 180, 0)).GetComponent<EnemyTag>());

        ui = new GameObject("Canvas").AddComponent<UIData>();
        ui.HitBtn = new GameObject("HitBtn").AddComponent<Button>();
        ui.PauseBtn = new GameObject("PauseBtn").AddComponent<Button>();
        ui.PausePannel = new GameObject("PausePannel");
        ui.PausePannel.SetActive(false);
        ui.PlayBtn = new GameObject("PlayBtn").AddComponent<Button>();
        ui.TelegramBtn = new GameObject("TelegramBtn").AddComponent<Button>();
        ui.ScoreTxt = new GameObject("ScoreTxt").AddComponent<TextMeshProUGUI>();
        ui.DieTxt = new GameObject("DieTxt").AddComponent<TextMeshProUGUI>();
        // This needs the player, so the characters must be built before the UI.
        ui.playerAnimData = player.GetComponent<PlayerAnimatorData>();

        GameObject gameManager = new GameObject("GameManager");
        game = gameManager.AddComponent<GameData>();
        gameManager.AddComponent<AdsData>();
    }

    static GameObject Character(string name, Vector3 position, Quaternion rotation)
    {
        bool isPlayer = name == "Player";
        GameObject body = new GameObject(name);
        body.transform.position = position;
        body.transform.rotation = rotation;
        body.AddComponent<InputData>().CanShot = true;

        Animator anim = body.AddComponent<Animator>();
        // Base layer: the Start trigger leaves Empty for SniperIdle. ComeTrigger goes from
        // SniperIdle to ComeIn when the ComeIn bool is false, and from ComeIn to ComeOut when it
        // is true. ComeOut returns to SniperIdle after 0.5 s.
        anim.AddLayer(0, "Base", "Empty");
        anim.AddTransition(0, "Empty", "SniperIdle", "Start");
        anim.AddTransition(0, "SniperIdle", "ComeIn", "ComeTrigger", "ComeIn", false);
        anim.AddTransition(0, "ComeIn", "ComeOut", "ComeTrigger", "ComeIn", true);
        anim.AddTransition(0, "ComeOut", "SniperIdle", exitTime: 0.5f);
        // Shot layer: the Shot trigger moves Empty to Fire. After 0.3 s it moves on to Knife, and
        // 0.7 s later back to Empty, so one shot takes about 1 s to finish.
        anim.AddLayer(2, "Shot", "Empty");
        anim.AddTransition(2, "Empty", "Fire", "Shot");
        anim.AddTransition(2, "Fire", "Knife", exitTime: 0.3f);
        anim.AddTransition(2, "Knife", "Empty", exitTime: 0.7f);
        body.AddComponent<PlayerAnimatorData>().anim = anim;

        body.AddComponent<AimData>().rootPos = body.transform;
        PlayerWeaponSoundData sound = body.AddComponent<PlayerWeaponSoundData>();
        sound.audioSource = body.AddComponent<AudioSource>();
        sound.shotRifel = new AudioClip { name = "shotRifel" };
        sound.knifeAnim = new AudioClip { name = "knifeAnim" };
        // 25 a bullet: a head shot (ratio 4) takes all 100 health.
        body.AddComponent<PlayerBulletSettings>().bulletDamage = 25;
        // The muzzle is a separate object, not a child of the body; only Rig moves it.
        Transform muzzle = new GameObject(name + " Muzzle").transform;
        body.AddComponent<PlayerWeaponSpawnData>().sniperSpawnPoint = muzzle;
        PlayerDamageData damageData = body.AddComponent<PlayerDamageData>();
        PlayerHealthData healthData = body.AddComponent<PlayerHealthData>();
        string side = isPlayer ? "Player" : "Enemy";
        // The order matters: Rig treats index 0 as the head and index 1 as the body. Each part's
        // tag is the side, and a bullet keeps a touched part only when their tags match.
        CharacterPartData[] parts = { Part(name + " Head", side, 4, 0.4f, damageData), Part(name + " Body", side, 1.5f, 0.5f, damageData) };
        body.AddComponent<PlayerRagdollData>().characterParts = parts;

        GameObject bulletObject = new GameObject(name + " Bullet");
        // A new body is Dynamic, the enum's first value, so the physics step moves the bullet by
        // its velocity. It stays hidden until SetVisible(true).
        bulletObject.AddComponent<Rigidbody2D>();
        bulletObject.AddComponent<Collider2D>().radius = 0.1f;
        PlayerBulletData bullet = bulletObject.AddComponent<PlayerBulletData>();
        bulletObject.SetActive(false);

        // Only the player gets movement, at speed 3. Only enemies get their health data linked on
        // their tag.
        if (isPlayer)
        {
            PlayerTag tag = body.AddComponent<PlayerTag>();
            tag.bulletData = bullet;
            tag.damageData = damageData;
            body.AddComponent<MovementData>().Speed = 3;
            body.AddComponent<SpeedMixer>();
        }
        else
        {
            EnemyTag tag = body.AddComponent<EnemyTag>();
            tag.bulletData = bullet;
            tag.damageData = damageData;
            tag.healthData = healthData;
        }
        rigs.Add((body.transform, anim, muzzle, parts));
        return body;
    }

    static CharacterPartData Part(string name, string side, float damageRatio, float radius, PlayerDamageData damageData)
    {
        GameObject o = new GameObject(name) { tag = side };
        // Kinematic keeps the part out of the physics step, and Rig holds it in place.
        o.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        o.AddComponent<Collider2D>().radius = radius;
        CharacterPartData part = o.AddComponent<CharacterPartData>();
        part.damageData = damageData;
        // A private serialized field, set as the engine's scene loading sets it.
        typeof(CharacterPartData).GetField("damageRatio", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(part, damageRatio);
        return part;
    }

    /// <summary>
    /// What the clips would move: the muzzle stands 0.5 ahead of its character, turned to its
    /// AimAngle; living (Kinematic) parts keep their places: the head 1 above, the body at the
    /// character.
    /// </summary>
    static void Rig()
    {
        foreach ((Transform body, Animator anim, Transform muzzle, CharacterPartData[] parts) in rigs)
        {
            // The player at (-5, 0) gets its muzzle at (-4.5, 0). Enemy1 at (0, -2), turned 180°,
            // gets it at (-0.5, -2).
            muzzle.position = body.position + body.rotation * new Vector3(0.5f, 0, 0);
            // The aim turns about z inside the body's frame, so a positive angle tilts both sides
            // upward. An AimAngle of 30 points the player's muzzle along about (0.87, 0.5) and an
            // enemy's along (-0.87, 0.5).
            muzzle.rotation = body.rotation * Quaternion.Euler(0, 0, anim.GetFloat(aimAngle));
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Kinematic)
                {
                    // Enemy2 at (2.5, 1.5) gets its head at (2.5, 2.5) and its body at (2.5, 1.5).
                    parts[i].transform.position = body.position + new Vector3(0, 1 - i, 0);
                }
            }
        }
    }
}
