// Plays the game's part and no more: loads the mod through its start, then spawns each unit named on the command
// line as the game would, calling the mod's hooks, and prints what came back.
using System;
using System.Collections.Generic;
using System.Linq;
using Landfall.TABS;
using UnityEngine;

LandfallUnitDatabase database = LandfallUnitDatabase.GetDatabase();
// Init fills CustomUnitMaker.dico, which the loop looks in first, so it must run before the loop.
CustomUnitMaker.Init();

foreach (string name in args)
{
    // A custom name wins over a game name: the argument Snake finds the custom Snake in dico, so
    // the game's unit of that name can't be reached here.
    UnitBlueprint unit = CustomUnitMaker.dico.TryGetValue(name, out UnitBlueprint custom) ? custom : database.Units.FirstOrDefault(u => u.Entity.Name == name);
    if (unit == null)
    {
        Console.WriteLine($"{name}: neither a custom unit nor a game unit");
        continue;
    }
    string id = unit.Entity.GUID.ToString();
    Faction faction = database.Factions.FirstOrDefault(f => f.Units.Contains(unit));
    Console.WriteLine($"{name} ({id})");
    Console.WriteLine($"  faction {faction?.Entity.Name ?? "none"}, cost {unit.forceCost}, health {unit.health}, size {unit.minSizeRandom} to {unit.maxSizeRandom}");
    Console.WriteLine($"  weapons: {Names(new[] { unit.RightWeapon, unit.LeftWeapon })}");
    Console.WriteLine($"  combat moves: {Names(unit.objectsToSpawnAsChildren)}");
    Console.WriteLine($"  clothes: {Names(unit.m_props)}");
    Console.WriteLine($"  riders: {Names(unit.Riders)}");

    GameObject unitObject = UnityEngine.Object.Instantiate(unit.UnitBase);
    GameObject rightWeapon = null;
    // Empty hands are skipped. Each copy is parented to the unit object before the hook runs, so
    // an attack effect's transform.root, which BlinkDagger moves, is the unit rather than the
    // weapon.
    foreach (GameObject held in new[] { unit.RightWeapon, unit.LeftWeapon })
    {
        if (held == null)
        {
            continue;
        }
        GameObject weapon = UnityEngine.Object.Instantiate(held);
        weapon.transform.parent = unitObject.transform;
        UnitMakerHelper.EditUnitWeapon(id, weapon, unit, database);
        Weapon stats = weapon.GetComponent<Weapon>();
        Console.WriteLine($"  spawned {weapon.name}: scale {weapon.transform.localScale}, range {stats.maxRange}, cooldown {stats.internalCooldown}, attack effects: {string.Join(", ", stats.attackEffects.Select(e => e.GetType().Name))}");
        // If both hands hold the same prefab, both copies match RightWeapon, and the null check
        // keeps the first one.
        if (rightWeapon == null && held == unit.RightWeapon)
        {
            rightWeapon = weapon;
        }
    }
    // A null list of combat moves spawns none; moves are not parented, and the hook gets the unit
    // object instead.
    foreach (GameObject child in unit.objectsToSpawnAsChildren ?? new GameObject[0])
    {
        GameObject move = UnityEngine.Object.Instantiate(child);
        UnitMakerHelper.EditUnitCombatMove(id, move, unit, unitObject, database);
        Console.WriteLine($"  spawned {move.name} at {move.transform.position}");
    }
    UnitMakerHelper.EventsAfterSpawn(unitObject, unit, id);
    KillAfterSeconds killAfterSeconds = unitObject.GetComponent<KillAfterSeconds>();
    if (killAfterSeconds != null)
    {
        Console.WriteLine($"  dies after some seconds: {killAfterSeconds.enabled}");
    }

    // Fires the right weapon's attack effects at a target at (10, 0, 5), as a hit would; a Blink
    // Dagger unit ends up standing there.
    if (rightWeapon != null)
    {
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(10f, 0f, 5f);
        foreach (AttackEffect effect in rightWeapon.GetComponent<Weapon>().attackEffects)
        {
            effect.DoEffect(target.transform);
        }
        Console.WriteLine($"  after its right weapon hits a target at {target.transform.position}, it stands at {unitObject.transform.position}");
    }
    // The unit is passed as both the carried unit and its parent, under one id; the tests expect
    // such a call to give back the carried unit itself for a custom unit such as Pirate Pawn.
    Console.WriteLine($"  its projectile spawns: {UnitMakerHelper.EditProjectileUnitType(unit, id, id, unit, database).Entity.Name}");
}

static string Names(IEnumerable<UnityEngine.Object> objects)
{
    // A null list, and null entries such as an empty hand, are left out; if nothing is left, it
    // prints none.
    List<string> names = (objects ?? new UnityEngine.Object[0]).Where(o => o != null).Select(o => o.name).ToList();
    return names.Count == 0 ? "none" : string.Join(", ", names);
}
