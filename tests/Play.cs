using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is global, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start does: its scenes, its typed commands, the stand-in's frames.
/// </summary>
public static class Play
{
    static Play()
    {
        Scenes.Register();
    }

    public static void Boot(int scene)
    {
        UnityEngine.Random.InitState(7);
        Engine.Boot(scene);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    public static string Output(params string[] commands)
    {
        return Output(() => Do(commands));
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static EnemyManager Enemies => Singleton<EnemyManager>.instance;
    public static CardManager Cards => Singleton<CardManager>.instance;
    public static SpellManager Spells => Singleton<SpellManager>.instance;
    public static CastleManager Castle => GameObject.Find("Castle Wall").GetComponent<CastleManager>();

    /// <summary>
    /// The game scene with no enemy but those the test places.
    /// </summary>
    public static void Game()
    {
        Boot(1);
        Do("wait 0.02");
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            UnityEngine.Object.Destroy(enemy);
        }
        Enemies.timeTillNextSpawn = 1000;
        Do("wait 0.02");
    }

    /// <summary>
    /// An enemy from the game's own prefabs; a still one does not fall.
    /// </summary>
    public static T Place<T>(float x, float y, bool still = true) where T : Enemy
    {
        GameObject prefab = Array.Find(Enemies.enemyPrefab, p => p.GetComponent<T>() != null);
        T enemy = UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity).GetComponent<T>();
        if (still)
        {
            enemy.speed = enemy.defaultSpeed = 0;
        }
        Do("wait 0.02");
        return enemy;
    }

    /// <summary>
    /// Waits until that many cards are dealt and have drawn their types.
    /// </summary>
    public static void Deal(int count)
    {
        while (Cards.cards.Count < count)
        {
            Do("wait 0.02");
        }
        Do("wait 0.02");
    }

    /// <summary>
    /// Rigs the first cards of the hand as these and picks them with key 1.
    /// </summary>
    public static void Pick(params (CardType type, int index)[] picks)
    {
        Deal(picks.Length);
        for (int i = 0; i < picks.Length; i++)
        {
            Cards.cards[i].cardType = picks[i].type;
            Cards.cards[i].myCardTypeIndex = picks[i].index;
        }
        foreach (var pick in picks)
        {
            Do("key Alpha1");
        }
    }

    /// <summary>
    /// Builds the spell from cards and casts it with a click at (x, y); returns the cast spell.
    /// </summary>
    public static SpellObject Cast(ElementEnum element, ShapeEnum shape, CastEnum cast, float x, float y)
    {
        Pick((CardType.Element, (int)element), (CardType.Shape, (int)shape), (CardType.Cast, (int)cast));
        SpellObject spell = Spells.spellObject;
        Do("mouse " + x + " " + y, "click");
        return spell;
    }
}
