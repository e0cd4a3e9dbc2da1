// Stand-in for the game's LandfallUnitDatabase (Totally Accurate Battle Simulator is not here and is not rebuilt):
// the game's content in its plainest form, made in loops but for the units that the mod names by GUID, with only
// the members that the mod (src/) and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Landfall.TABS
{
    public class LandfallUnitDatabase
    {
        // The game's units that the mod names by GUID; ed36ab6e-… is the game's Snake.
        private static readonly string[] namedGuids =
        {
            "e255e083-7421-4353-9fbd-48435bf6e396", "418e995d-524a-440f-8a35-3112b85f3965", "ed36ab6e-c396-4272-ae65-bf852ff75fce",
            "a7765c3d-b154-4fee-9ce9-8fdb80a5700e", "8f4d6831-f796-4bbe-b681-3bed18cfddc5", "1a06b119-fdf8-4f75-9b8d-e384db2bca41",
            "bd8472cd-5c2f-43c3-a8d1-e5400512255d", "bcd1c815-9329-4f4e-876d-5a16c523b207", "8d0c7f5c-78a0-4cc0-ac5c-ab7f6ff74978",
            "611c3096-69e7-47f0-92af-6c0c08e64cb2", "fab949d9-af69-4bb0-be55-8452318c4fc4", "f1336a63-fe02-410e-93d5-582788be64f4",
            "eaedc2bf-462a-4383-b74d-4224addd8660", "d82622ba-592b-4662-b96c-3c80c4983c01", "d5283af5-4292-480c-b6d1-d6b3e6689a24",
            "d1d75ab7-409f-4c39-b391-732529e1ff33", "c0c16c86-6f99-440e-9279-7a4aa6c3cbd4", "acf22d38-c3c6-4461-8cd4-92f80aec8bf1",
            "8f70b9ae-dc45-47c5-954e-22a415c747df", "84cc2daa-9b57-4108-84fd-2f5465bb251c", "65225bcb-db8c-42d7-ab71-c7f8199e1e09",
            "6311a5fa-8a01-42b6-828b-e9dc62e4f7c6", "3b783180-e117-45ff-933e-5a3094cc5113", "10e7d506-2f85-42da-9f45-c0935229dcf1",
            "02e63eb6-a1eb-4c34-80f7-e0c33a2bd974",
        };

        private static LandfallUnitDatabase database;

        public List<UnitBlueprint> Units = new List<UnitBlueprint>();
        public List<Faction> Factions = new List<Faction>();
        public List<GameObject> Weapons = new List<GameObject>();
        public List<GameObject> CombatMoves = new List<GameObject>();
        public List<GameObject> UnitBases = new List<GameObject>();
        public List<GameObject> Clothes = new List<GameObject>();

        // The game's one database, loaded on first use.
        public static LandfallUnitDatabase GetDatabase()
        {
            if (database == null)
            {
                database = Load();
            }
            return database;
        }

        public UnitBlueprint GetUnitByGUID(Guid guid)
        {
            return Units.FirstOrDefault(unit => unit.Entity.GUID == guid);
        }

        private static LandfallUnitDatabase Load()
        {
            LandfallUnitDatabase content = new LandfallUnitDatabase();
            for (int i = 0; i < 53; i++)
            {
                GameObject weapon = new GameObject("Weapon " + i);
                Weapon stats = weapon.AddComponent<Weapon>();
                stats.maxRange = 2f;
                stats.internalCooldown = 1f;
                content.Weapons.Add(weapon);
            }
            for (int i = 0; i < 28; i++)
            {
                content.CombatMoves.Add(new GameObject("Combat Move " + i));
            }
            for (int i = 0; i < 8; i++)
            {
                GameObject unitBase = new GameObject("Unit Base " + i);
                Unit unit = unitBase.AddComponent<Unit>();
                unit.data.head = new GameObject("Head");
                unit.data.head.transform.position = new Vector3(0f, 1.8f, 0f);
                content.UnitBases.Add(unitBase);
            }
            // Unit base 6 is the Snake's, which dies after some seconds.
            content.UnitBases[6].AddComponent<KillAfterSeconds>();
            for (int i = 0; i < 208; i++)
            {
                content.Clothes.Add(new GameObject("Clothes " + i));
            }
            for (int i = 0; i < 9; i++)
            {
                content.Factions.Add(new Faction { Entity = new DatabaseEntity { Name = "Faction " + i, GUID = Guid.NewGuid() } });
            }
            // The named units, then one Summoner.
            for (int i = 0; i <= namedGuids.Length; i++)
            {
                bool summoner = i == namedGuids.Length;
                bool snake = !summoner && namedGuids[i] == "ed36ab6e-c396-4272-ae65-bf852ff75fce";
                string name = summoner ? "Summoner" : snake ? "Snake" : "Unit " + i;
                UnitBlueprint unit = new UnitBlueprint
                {
                    name = name,
                    Entity = new DatabaseEntity { Name = name, GUID = summoner ? Guid.NewGuid() : new Guid(namedGuids[i]), Icon = new Sprite { name = name + " Icon" } },
                    UnitBase = content.UnitBases[snake ? 6 : 0],
                    RightWeapon = content.Weapons[i],
                    objectsToSpawnAsChildren = new[] { content.CombatMoves[i] },
                    m_props = new[] { content.Clothes[i] },
                    Riders = new UnitBlueprint[0],
                    forceCost = 100f,
                    health = 100f,
                    minSizeRandom = 1f,
                    maxSizeRandom = 1f,
                    balanceMultiplier = 1f,
                    balanceForceMultiplier = 1f,
                    movementSpeedMuiltiplier = 1f,
                    targetingPriorityMultiplier = 1f,
                    vocalRef = name + " Attack Vocals",
                    deathRef = name + " Death Vocals",
                };
                content.Units.Add(unit);
                content.Factions[i % content.Factions.Count].Units.Add(unit);
            }
            return content;
        }
    }
}
