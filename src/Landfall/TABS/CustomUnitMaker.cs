/*
 * Makes custom units out of game units and registers them with the game's database. CreateNewUnit
 * copies the game unit found by GUID, gives the copy the name and a fresh GUID, and adds it to
 * database.Units and dico. Init runs SetupCustomUnits and then NewUnitStats for each entry of
 * dico, passing that unit's GUID string as its id. The other methods set a unit's faction, icon,
 * clothes and riders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Landfall.TABS
{
    public static class CustomUnitMaker
    {
        //
        //My custom units by name, in the order they are made
        //
        public static Dictionary<string, UnitBlueprint> dico = new Dictionary<string, UnitBlueprint>();

        //
        //The mod's start: the game calls it once its database is loaded
        //
        public static void Init()
        {
            LandfallUnitDatabase database = LandfallUnitDatabase.GetDatabase();
            UnitMakerHelper.SetupCustomUnits();
            foreach (UnitBlueprint unit in dico.Values)
            {
                UnitMakerHelper.NewUnitStats(unit.Entity.GUID.ToString(), unit, database.Weapons, database.CombatMoves, database.UnitBases, database.Clothes, database);
            }
        }

        public static void CreateNewUnit(string name, string baseGuid)
        {
            LandfallUnitDatabase database = LandfallUnitDatabase.GetDatabase();
            UnitBlueprint baseUnit = database.GetUnitByGUID(new Guid(baseGuid));
            UnitBlueprint unit = UnityEngine.Object.Instantiate(baseUnit);
            unit.name = name;
            // A new entity, so the copy's name and GUID don't touch the entity the base unit
            // keeps.
            unit.Entity = new DatabaseEntity { Name = name, GUID = Guid.NewGuid(), Icon = baseUnit.Entity.Icon };
            database.Units.Add(unit);
            // A repeated name throws here, after the unit was already added to database.Units.
            dico.Add(name, unit);
        }

        public static void AddUnitToFaction(UnitBlueprint unit, Sprite icon, string name, int factionIndex)
        {
            unit.Entity.Icon = icon;
            unit.Entity.Name = name;
            LandfallUnitDatabase.GetDatabase().Factions[factionIndex].Units.Add(unit);
        }

        public static void SetClothes(List<GameObject> clothes, object[] propData, UnitBlueprint unit)
        {
            unit.m_props = clothes.ToArray();
            // A null propData keeps the unit's existing m_propData.
            if (propData != null)
            {
                unit.m_propData = propData;
            }
        }

        public static void Riders(List<UnitBlueprint> riders, UnitBlueprint unit)
        {
            unit.Riders = riders.ToArray();
        }
    }
}
