/*
 * Checks the mod's effects on the game's units, run against the stubs. The static constructor runs
 * CustomUnitMaker.Init once before any test, and all tests then share the one database and dico,
 * so whatever a test changes there the others see. Units are spawned by copying a blueprint's
 * prefabs with Instantiate and calling a UnitMakerHelper hook with the unit's GUID string as id.
 * Each test checks the copies and, where it matters, that the game's prefabs stayed as they were.
 */
using System;
using System.Linq;
using Landfall.TABS;
using UnityEngine;
using Xunit;

// One class, so that the mod is loaded once, through its start, as the game does.
public class ModTests
{
    private const string GameSnakeGuid = "ed36ab6e-c396-4272-ae65-bf852ff75fce";
    /// <summary>
    /// Static field initializers run before the static constructor body, so this loads the database
    /// before Init.
    /// </summary>
    private static readonly LandfallUnitDatabase database = LandfallUnitDatabase.GetDatabase();

    static ModTests()
    {
        CustomUnitMaker.Init();
    }

    private static string Id(UnitBlueprint unit)
    {
        return unit.Entity.GUID.ToString();
    }

    // A spawned unit: a copy of its unit base holding a copy of its right weapon, tuned by the hook.
    private static GameObject SpawnRightWeapon(UnitBlueprint unit, GameObject unitObject)
    {
        GameObject weapon = UnityEngine.Object.Instantiate(unit.RightWeapon);
        // Parented before the hook, so the weapon's transform.root is the unit object that a
        // BlinkDagger moves.
        weapon.transform.parent = unitObject.transform;
        UnitMakerHelper.EditUnitWeapon(Id(unit), weapon, unit, database);
        return weapon;
    }

    [Fact]
    public void LoadingRenamesFactionsAndMakesEachUnitUnderItsOwnGuid()
    {
        // The stub names these Faction 6 and Faction 7, so the new names come from loading the
        // mod.
        Assert.Equal("Pirates (FAN MADE)", database.Factions[6].Entity.Name);
        Assert.Equal("Peasant Rebellion", database.Factions[7].Entity.Name);
        Assert.Equal(42, CustomUnitMaker.dico.Count);
        // Each custom unit is found by its GUID, and no two units in the database share one, so no
        // fresh GUID hit a game unit's.
        Assert.All(CustomUnitMaker.dico, pair => Assert.Same(pair.Value, database.GetUnitByGUID(pair.Value.Entity.GUID)));
        Assert.Equal(database.Units.Count, database.Units.Select(unit => unit.Entity.GUID).Distinct().Count());
        Assert.Equal("Snake", database.GetUnitByGUID(new Guid(GameSnakeGuid)).Entity.Name);
        Assert.DoesNotContain(database.GetUnitByGUID(new Guid("e255e083-7421-4353-9fbd-48435bf6e396")).Entity.Name, CustomUnitMaker.dico.Keys);
    }

    [Fact]
    public void EachCustomUnitGetsItsStats()
    {
        UnitBlueprint ship = CustomUnitMaker.dico["Pirate Ship"];
        UnitBlueprint rider = CustomUnitMaker.dico["Pirate Ship Rider"];
        UnitBlueprint slave = CustomUnitMaker.dico["Pirate Slave"];
        // Riders in order: three Pirate Ship Riders, then two Pirate Slaves.
        Assert.Equal(new[] { rider, rider, rider, slave, slave }, ship.Riders);
        Assert.Equal(800f, ship.forceCost);
        Assert.Same(database.UnitBases[7], ship.UnitBase);
        Assert.Contains(ship, database.Factions[6].Units);
        Assert.Same(database.GetUnitByGUID(new Guid("bcd1c815-9329-4f4e-876d-5a16c523b207")).Entity.Icon, ship.Entity.Icon);
        Assert.Equal(new[] { database.Clothes[196], database.Clothes[195], database.Clothes[198], database.Clothes[197] }, rider.m_props);

        UnitBlueprint snake = CustomUnitMaker.dico["Snake"];
        UnitBlueprint gameSnake = database.GetUnitByGUID(new Guid(GameSnakeGuid));
        Assert.Equal(200f, snake.forceCost);
        // In the stub this is 100 × 1.5 = 150, while the game Snake's cost stays at 100, so the
        // stats went to the copy only.
        Assert.Equal(gameSnake.health * 1.5f, snake.health);
        Assert.Equal(100f, gameSnake.forceCost);
        Assert.Contains(snake, database.Factions[7].Units);
    }

    [Fact]
    public void EditUnitWeaponTunesTheSpawnedCopyOfAListedUnitsWeaponOnly()
    {
        UnitBlueprint blinker = CustomUnitMaker.dico["Peasant Blink Dagger"];
        Weapon weapon = SpawnRightWeapon(blinker, new GameObject("Unit")).GetComponent<Weapon>();
        Weapon gameWeapon = blinker.RightWeapon.GetComponent<Weapon>();
        // In the stub the spawned copy should have range 2 × 1.1 = 2.2 and cooldown 0.3, while the
        // prefab keeps scale 1, cooldown 1 and no BlinkDagger.
        Assert.Equal(new Vector3(0.3f, 0.3f, 0.3f), weapon.transform.localScale);
        Assert.Equal(gameWeapon.maxRange * 1.1f, weapon.maxRange);
        Assert.Equal(0.3f, weapon.internalCooldown);
        Assert.IsType<BlinkDagger>(Assert.Single(weapon.attackEffects));
        Assert.Equal(new Vector3(1f, 1f, 1f), gameWeapon.transform.localScale);
        Assert.Equal(1f, gameWeapon.internalCooldown);
        Assert.Null(gameWeapon.gameObject.GetComponent<BlinkDagger>());

        // Summoner is the one stub unit not given a fixed GUID, so its weapon is expected to stay
        // as the stub made it: range 2, cooldown 1, no effects.
        UnitBlueprint summoner = database.Units.Single(unit => unit.Entity.Name == "Summoner");
        Weapon unlisted = SpawnRightWeapon(summoner, new GameObject("Unit")).GetComponent<Weapon>();
        Assert.Equal(new Vector3(1f, 1f, 1f), unlisted.transform.localScale);
        Assert.Equal(2f, unlisted.maxRange);
        Assert.Equal(1f, unlisted.internalCooldown);
        Assert.Empty(unlisted.attackEffects);
    }

    [Fact]
    public void BlinkDaggerMovesTheHolderOntoTheTarget()
    {
        UnitBlueprint blinker = CustomUnitMaker.dico["Peasant Blink Dagger"];
        GameObject unitObject = UnityEngine.Object.Instantiate(blinker.UnitBase);
        GameObject weapon = SpawnRightWeapon(blinker, unitObject);
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(4f, 0f, 7f);
        foreach (AttackEffect effect in weapon.GetComponent<Weapon>().attackEffects)
        {
            effect.DoEffect(target.transform);
        }
        Assert.Equal(target.transform.position, unitObject.transform.position);
    }

    [Fact]
    public void EventsAfterSpawnKeepsOnlyTheCustomSnakeAlive()
    {
        UnitBlueprint snake = CustomUnitMaker.dico["Snake"];
        GameObject snakeObject = UnityEngine.Object.Instantiate(snake.UnitBase);
        // Only the custom Snake's copy gets its KillAfterSeconds turned off; a copy of the game
        // Snake, and the game's prefab, keep theirs on.
        UnitMakerHelper.EventsAfterSpawn(snakeObject, snake, Id(snake));
        Assert.False(snakeObject.GetComponent<KillAfterSeconds>().enabled);

        UnitBlueprint gameSnake = database.GetUnitByGUID(new Guid(GameSnakeGuid));
        GameObject gameSnakeObject = UnityEngine.Object.Instantiate(gameSnake.UnitBase);
        UnitMakerHelper.EventsAfterSpawn(gameSnakeObject, gameSnake, GameSnakeGuid);
        Assert.True(gameSnakeObject.GetComponent<KillAfterSeconds>().enabled);
        Assert.True(gameSnake.UnitBase.GetComponent<KillAfterSeconds>().enabled);
    }

    [Fact]
    public void EditProjectileUnitTypeDependsOnTheParent()
    {
        UnitBlueprint carried = CustomUnitMaker.dico["Pirate Pawn"];
        UnitBlueprint barracks = CustomUnitMaker.dico["Peasant Barracks"];
        // Carried by Peasant Barracks, a Pirate Pawn turns into the custom Peasant; carried by
        // itself it stays a Pirate Pawn.
        Assert.Same(CustomUnitMaker.dico["Peasant"], UnitMakerHelper.EditProjectileUnitType(carried, Id(carried), Id(barracks), barracks, database));
        Assert.Same(carried, UnitMakerHelper.EditProjectileUnitType(carried, Id(carried), Id(carried), carried, database));

        UnitBlueprint summoner = database.Units.Single(unit => unit.Entity.Name == "Summoner");
        // 500 draws with the Summoner as parent, since the result is random: each must be a
        // database unit, and never the one at index 46 or 52.
        for (int i = 0; i < 500; i++)
        {
            UnitBlueprint spawned = UnitMakerHelper.EditProjectileUnitType(carried, Id(carried), Id(summoner), summoner, database);
            Assert.Contains(spawned, database.Units);
            Assert.NotSame(database.Units[46], spawned);
            Assert.NotSame(database.Units[52], spawned);
        }
    }

    [Fact]
    public void EditUnitCombatMovePutsAFireSnakesMoveAtItsHead()
    {
        // A blueprint made only here, with a fresh GUID and the name Fire Snake, that no database
        // lists.
        UnitBlueprint fireSnake = new UnitBlueprint { Entity = new DatabaseEntity { Name = "Fire Snake", GUID = Guid.NewGuid() } };
        GameObject unitObject = UnityEngine.Object.Instantiate(database.UnitBases[0]);
        Vector3 head = unitObject.GetComponent<Unit>().data.head.transform.position;

        GameObject move = UnityEngine.Object.Instantiate(database.CombatMoves[0]);
        UnitMakerHelper.EditUnitCombatMove(Id(fireSnake), move, fireSnake, unitObject, database);
        Assert.Equal(head, move.transform.position);

        GameObject gameMove = UnityEngine.Object.Instantiate(database.CombatMoves[0]);
        // The same blueprint under the game Snake's GUID leaves the move at the origin, so the
        // result depends on the id passed, not only on the blueprint.
        UnitMakerHelper.EditUnitCombatMove(GameSnakeGuid, gameMove, fireSnake, unitObject, database);
        Assert.Equal(new Vector3(0f, 0f, 0f), gameMove.transform.position);
    }
}
