// The host's scenes: what the game's Unity scene files would hold (objects, tags, names, components,
// their public fields, prefabs), built in C#. Art and sounds are blank placeholders.
// World units: the camera shows 16.7 x 10 around the origin, 48 pixels a unit.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Engine.Load calls this through Engine.LevelLoader after it has marked every old object
    /// destroyed and emptied the scene, so each case builds its level from nothing.
    /// </summary>
    public static void Load(string a_name)
    {
        Engine.Output.WriteLine("scene: " + a_name);
        // A name with no case builds no objects, so the scene stays empty and only the scene line
        // is written.
        switch (a_name)
        {
            case "StartMenu":
                StartMenu();
                break;
            case "MainGame":
                MainGame();
                break;
            case "HighScore":
                MakeCamera();
                // HighScore holds only a camera and its logic object, with a blank skin.
                Make("HighScoreLogic", 0, 0).AddComponent<HighScoreLogic>().m_myGuiSkin = new GUISkin();
                break;
        }
    }

    static void StartMenu()
    {
        MakeCamera();
        // Prefab takes the splash out of the running scene, so it gets no frames itself and serves
        // as a template held in m_splash. An Animator's Copy resets its start flag, so each copy
        // plays the start clip again.
        GameObject l_splash = Engine.Prefab(Picture(Make("Splash", 0, 0), 1, 1));
        l_splash.AddComponent<FS_splash>();
        // The start clip begins on the object's first animator step, so KillMe arrives on its 30th
        // step, 0.6 s at 0.02 s a frame.
        l_splash.AddComponent<Animator>().OnStart((30, "KillMe"));

        StartMenuLogic l_logic = Make("StartMenuLogic", 0, 0).AddComponent<StartMenuLogic>();
        l_logic.m_myGuiSkin = new GUISkin();
        l_logic.m_splash = l_splash;

        // At 48 pixels a unit, the solid 4 x 1.5 box spans 192 x 72 pixels and is centred 96
        // pixels below the view's centre, which is where a tap has to land.
        GameObject l_button = Picture(Box(Make("StartButton", 0, -2, "StartButton"), 4, 1.5f, false), 4, 1.5f);
        l_button.AddComponent<FS_Start>();
        l_button.AddComponent<Animator>().OnStart((20, "stop"));

        GameObject l_logo = Picture(Make("Logo", 0, 2), 6, 2);
        l_logo.AddComponent<LogoScript>();
        // Setting the bool start from false to true begins a second clip that replaces the running
        // one and sends StopAnim 40 steps later.
        l_logo.AddComponent<Animator>().OnStart((20, "start")).OnBool("start", (40, "StopAnim"));
    }

    /// <summary>
    /// The character (the face) stands in the middle; its ears are the play area's left and right
    /// boundaries, so enemies from the side spawns land between them and hop toward the nearer one.
    /// By each side wall a path climbs from the ground into the ear, with a low path trigger at its
    /// foot that each hop against the wall leaves and enters. The present falls from above the face.
    /// </summary>
    static void MainGame()
    {
        MakeCamera();
        // The ground's top edge is at y -4 and the ceiling's bottom edge at y 5, the top of the
        // 10-unit view. The walls' inner faces are at x -8 and 8, just inside the view's edges at
        // about ±8.35.
        GameObject l_ground = Picture(Box(Make("Ground", 0, -4.5f), 20, 1, false), 20, 1);
        // The walls have no picture, so they only block.
        Box(Make("LeftWall", -8.5f, 0), 1, 12, false);
        Box(Make("RightWall", 8.5f, 0), 1, 12, false);
        GameObject l_ceiling = Box(Make("Ceiling", 0, 5.5f), 20, 1, false);

        // A 4.5-unit-tall face centred at y -1.75 spans -4 to 0.5, so it stands on the ground's
        // top edge.
        GameObject l_face = Picture(Make("Face", 0, -1.75f), 3, 4.5f);
        l_face.AddComponent<AnimControllerDeath>();
        // This animator has no start clip, so nothing happens until AnimSantaDeath is played;
        // StartFadeInAnim then comes 60 steps, or 1.2 s, later.
        l_face.AddComponent<Animator>().OnPlay("AnimSantaDeath", (60, "StartFadeInAnim"));
        GameObject l_salio = Picture(Make("Salio", 0, -1.5f), 2, 1);
        // With no clips given, Play and SetBool on this animator only record the state and send no
        // events.
        l_salio.AddComponent<Animator>();

        // At 17 x 10, the fade picture covers the whole 16.7 x 10 view.
        GameObject l_fade = Picture(Make("FadeIn", 0, 0), 17, 10);
        // The source starts without a clip, and AudioSource.Play reads clip.name, so a clip has to
        // be set before Play is called.
        Audio(l_fade, null);
        l_fade.AddComponent<FadeInSCript>().m_sound_evil_laugh = Clip("evil laugh");
        // Each of the three states starts its own chain of events. AnimFadeIn, for example, sends
        // playEvilLaugh, showFinishedLayer and FadeInStopped at steps 20, 60 and 100.
        l_fade.AddComponent<Animator>()
            .OnPlay("AnimFadeIn", (20, "playEvilLaugh"), (60, "showFinishedLayer"), (100, "FadeInStopped"))
            .OnPlay("AnimStartToFinishGame", (40, "FinishGame"))
            .OnPlay("AnimFinishGame", (60, "showHighScoreScreen"));
        GameObject l_finished = Picture(Make("Finished", 0, 0), 8, 3);

        GameObject l_left_ear = Ear("LeftEar", -7.5f);
        GameObject l_right_ear = Ear("RightEar", 7.5f);

        GameObject l_sound_engine = Make("SoundEngine", 0, 0, "SoundEngine");
        Audio(l_sound_engine, null);
        SoundEngine l_sounds = l_sound_engine.AddComponent<SoundEngine>();
        l_sounds.m_sound_tremble = Clip("tremble");
        l_sounds.m_sound_santa_death = Clip("santa death");
        l_sounds.m_sound_explosion = Clip("explosion");
        l_sounds.m_ouches = new AudioClip[] { Clip("ouch 1"), Clip("ouch 2"), Clip("ouch 3"), Clip("ouch 4") };
        // The music starts while the scene is being built, before the first frame, and because it
        // loops, isPlaying stays true until Stop is called.
        AudioSource l_music = Audio(Make("CarpetMusic", 0, 0, "CarpetMusic"), "carpet music");
        l_music.loop = true;
        l_music.Play();
        // The end music is set up but not started.
        Audio(Make("EndMusic", 0, 0, "EndMusic"), "end music");

        // This enemy prefab is solid and has a body. Because Copy gives each copy fresh bools,
        // every new enemy begins with isPreparingToJump false.
        GameObject l_enemy = Engine.Prefab(Picture(Box(Make("Enemy", 0, 0, "Enemy"), 0.8f, 0.8f, false), 0.8f, 0.8f));
        l_enemy.AddComponent<Rigidbody2D>();
        Audio(l_enemy, null);
        BoyEnemyScript l_boy = l_enemy.AddComponent<BoyEnemyScript>();
        l_boy.m_sound_dead = Clip("enemy dead");
        l_boy.m_sound_jump = Clip("enemy jump");
        l_boy.m_sound_climb = Clip("enemy climb");
        // Turning isPreparingToJump true sends ForceJump 10 steps later, that is 0.2 s.
        l_enemy.AddComponent<Animator>().OnBool("isPreparingToJump", (10, "ForceJump"));

        GameObject l_present = Engine.Prefab(Picture(Box(Make("Present", 0, 0, "Present"), 1, 1, false), 1, 1));
        l_present.AddComponent<Rigidbody2D>();
        Audio(l_present, "present gone");
        l_present.AddComponent<PresentLogic>();
        // PresentDestroy reaches each present copy on its 200th animator step, 4 s after it first
        // steps.
        l_present.AddComponent<Animator>().OnStart((200, "PresentDestroy"));

        // The head prefab has a picture and a body but no collider.
        GameObject l_head = Engine.Prefab(Picture(Make("Head", 0, 0), 0.5f, 0.5f));
        l_head.AddComponent<Rigidbody2D>();

        GameObject l_spawner_object = Make("EnemySpawner", 0, 0, "EnemySpawner");
        Audio(l_spawner_object, null);
        SpawnEnemies l_spawner = l_spawner_object.AddComponent<SpawnEnemies>();
        l_spawner.m_head = l_head;
        l_spawner.m_fadeInAnim = l_fade;
        l_spawner.m_finished = l_finished;
        // The Keri objects sit at the same x as the ears and are in the scene from the start.
        // Turning isPlaying true sends AnimFinished 25 steps later.
        l_spawner.m_keri_left = Keri("KeriLeft", -7.5f);
        l_spawner.m_keri_right = Keri("KeriRight", 7.5f);
        l_spawner.m_face = l_face;
        l_spawner.m_salio = l_salio;
        l_spawner.m_enemy = l_enemy;
        l_spawner.m_present_type = l_present;
        l_spawner.m_left_boundary = l_left_ear;
        l_spawner.m_right_boundary = l_right_ear;
        l_spawner.m_ground = l_ground;
        l_spawner.m_celling = l_ceiling;
        // The five spawn points are bare markers with no components. The side ones at x ±6.5 lie
        // half a unit inside the ears' inner edges at ±7.
        l_spawner.m_left_top_spawn = Make("LeftTopSpawn", -6.5f, 0);
        l_spawner.m_left_bottom_spawn = Make("LeftBottomSpawn", -6.5f, -3);
        l_spawner.m_right_top_spawn = Make("RightTopSpawn", 6.5f, 0);
        l_spawner.m_right_bottom_spawn = Make("RightBottomSpawn", 6.5f, -3);
        l_spawner.m_middle_top_spawn = Make("MiddleTopSpawn", 0, 4);
        l_spawner.m_laughs = new AudioClip[] { Clip("laugh 1"), Clip("laugh 2"), Clip("laugh 3") };
        l_spawner.m_sound_santa_drop_elf = Clip("santa drop elf");
        l_spawner.m_sound_present_pressed = Clip("present pressed");
        l_spawner.m_myGuiSkin = new GUISkin();
    }

    /// <summary>An ear (a life door) with the path that climbs straight up into it from the ground.</summary>
    static GameObject Ear(string a_name, float a_x)
    {
        // The ear is a 1 x 1 trigger centred at y 0 and tagged LifeDoor.
        GameObject l_ear = Box(Make(a_name, a_x, 0, "LifeDoor"), 1, 1, true);
        PathDefinition l_path = Make(a_name + "Path", a_x, -1.5f).AddComponent<PathDefinition>();
        // The path runs upward from y -3.6 near the ground to y 0, the ear's centre. The path
        // object itself sits at its middle point.
        l_path.Points = new Transform[]
        {
            Make(a_name + "PathFoot", a_x, -3.6f).transform,
            Make(a_name + "PathMiddle", a_x, -1.5f).transform,
            Make(a_name + "PathTop", a_x, 0).transform
        };
        // The 1.2 x 0.5 trigger spans y -4 to -3.5, so its bottom edge lies on the ground's top
        // edge and the path's foot falls inside it.
        GameObject l_trigger = Box(Make(a_name + "PathTrigger", a_x, -3.75f), 1.2f, 0.5f, true);
        l_trigger.AddComponent<PathTrigger>().m_path = l_path.gameObject;
        return l_ear;
    }

    static GameObject Keri(string a_name, float a_x)
    {
        GameObject l_keri = Picture(Make(a_name, a_x, 0), 1, 1);
        l_keri.AddComponent<KeriScript>();
        l_keri.AddComponent<Animator>().OnBool("isPlaying", (25, "AnimFinished"));
        return l_keri;
    }

    static void MakeCamera()
    {
        // Each scene case calls this before anything else, since Look and Gizmos.DrawLine turn
        // positions into pixels through Camera.main.
        Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>();
    }

    static GameObject Make(string a_name, float a_x, float a_y, string a_tag = "Untagged")
    {
        GameObject l_object = new GameObject(a_name);
        // Untagged is Unity's default tag name.
        l_object.tag = a_tag;
        l_object.transform.position = new Vector3(a_x, a_y);
        return l_object;
    }

    /// <summary>
    /// Box and Picture hand back the same object, so calls nest as Picture(Box(Make(...))).
    /// </summary>
    static GameObject Box(GameObject a_object, float a_width, float a_height, bool a_is_trigger)
    {
        BoxCollider2D l_box = a_object.AddComponent<BoxCollider2D>();
        l_box.size = new Vector2(a_width, a_height);
        l_box.isTrigger = a_is_trigger;
        return a_object;
    }

    static GameObject Picture(GameObject a_object, float a_width, float a_height)
    {
        a_object.AddComponent<SpriteRenderer>().sprite = new Sprite(a_width, a_height);
        return a_object;
    }

    static AudioSource Audio(GameObject a_object, string a_clip)
    {
        AudioSource l_audio = a_object.AddComponent<AudioSource>();
        // A null name gives a source with no clip.
        l_audio.clip = a_clip == null ? null : Clip(a_clip);
        return l_audio;
    }

    static AudioClip Clip(string a_name)
    {
        // Every clip lasts 1.5 s. A non-looping source therefore reports isPlaying through the
        // 74th frame after Play and not from the 75th, since 75 × 0.02 = 1.5.
        return new AudioClip(a_name, 1.5f);
    }
}
