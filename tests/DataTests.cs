/*
 * Checks lookups in the loaded tables, by position and by template id, and checks that a resource
 * load either returns the asset or logs its path. The assembly-wide attribute runs tests one at a
 * time, because they all share the engine's static state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts after Engine.Reset.
	/// </summary>
	public DataTests() { Engine.Reset(); }

	[Fact]
	public void TablesLoadByPositionAndTemplateId()
	{
		SNTableManager tables = SNTableManager.Instance;
		Assert.Same(tables, SNTableManager.Instance);

		TemplateCharacterTableRecord hero = tables.mTemplateCharacterTable.GetTableRecordByIndex(0);
		Assert.Equal("SOA", hero.m_obj_name);
		Assert.Equal(100, hero.m_HP);
		// A position past the end or below zero gives null rather than throwing.
		Assert.Null(tables.mTemplateCharacterTable.GetTableRecordByIndex(1));
		Assert.Null(tables.mTemplateCharacterTable.GetTableRecordByIndex(-1));

		TemplateMonsterTable monsters = tables.mTemplateMonsterTable;
		Assert.Equal(2, monsters.GetTableRecordSize());
		Assert.False(monsters.GetTableRecordByIndex(0).m_skill);
		Assert.True(monsters.GetTableRecordByTempID(2).m_skill);
		Assert.Equal(1.5f, monsters.GetTableRecordByIndex(1).m_att_speed);
		Assert.Null(monsters.GetTableRecordByTempID(99));

		TemplateSpawnTable spawns = tables.mTemplateSpawnTable;
		Assert.Equal(19, spawns.GetTableRecordSize());
		TemplateSpawnTableRecord stage2 = spawns.GetTableRecordByTempID(2);
		Assert.Same(stage2, spawns.GetTableRecordByIndex(1));
		Assert.Equal(new[] { 0, 1, -1 }, Enumerable.Range(0, 3).Select(stage2.GetIndex));
		Assert.Equal("SpawnPoint2", stage2.GetString(1));
		Assert.Equal("none", stage2.GetString(14));
		Assert.Equal(-1, stage2.GetIndex(15));
		Assert.Null(spawns.GetTableRecordByIndex(19));
	}

	[Fact]
	public void ResourcesLoadOrLogAMiss()
	{
		TextAsset table = SNResources.LoadTextBytes("Tables/TemplateMonsterTable");
		// The file's first four bytes hold 2, the same count as the two monster records checked
		// above.
		Assert.Equal(2, System.BitConverter.ToInt32(table.bytes, 0));

		Assert.Null(SNResources.LoadTextBytes("Tables/NoSuchTable"));
		Assert.Null(SNResources.LoadPrefab("NoSuchFolder/Monster"));
		Assert.Equal(new[] { "Can't Find Asset : Tables/NoSuchTable", "Can't Find Asset : NoSuchFolder/Monster" }, Engine.Printed);
	}
}
