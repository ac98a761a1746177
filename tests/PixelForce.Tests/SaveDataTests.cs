using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Issue 3: PFSaveData and SaveKeys.
public class SaveDataTests
{
	[Fact]
	public void ValuesOfEveryKindSurviveTheFileAndMissingKeysReadAsDefaults()
	{
		Game.Setup();
		PFSaveData.instance.saveValue("aBool", true);
		PFSaveData.instance.saveValue("anInt", -7);
		PFSaveData.instance.saveValue("aLong", 5000000000L);
		PFSaveData.instance.saveValue("aFloat", 1.5f);
		PFSaveData.instance.saveValue("aString", "rifle");
		PFSaveData.instance.saveValue("aList", new List<int> { 3, -1 });
		PFSaveData.instance.saveValue("anArray", new float[] { 0.25f, 1f });
		// 120 then -20 leaves 100, which the next lines read back both through SaveKeys and
		// through the raw "playerCash" key.
		SaveKeys.addCash(120);
		SaveKeys.addCash(-20);
		PFSaveData.instance.writeDataToDisk();

		PFSaveData.reload();
		Assert.True(PFSaveData.instance.getValue<bool>("aBool"));
		Assert.Equal(-7, PFSaveData.instance.getValue<int>("anInt"));
		Assert.Equal(5000000000L, PFSaveData.instance.getValue<long>("aLong"));
		Assert.Equal(1.5f, PFSaveData.instance.getValue<float>("aFloat"));
		Assert.Equal("rifle", PFSaveData.instance.getValue<string>("aString"));
		Assert.Equal(new List<int> { 3, -1 }, PFSaveData.instance.getValue<List<int>>("aList"));
		Assert.Equal(new float[] { 0.25f, 1f }, PFSaveData.instance.getValue<float[]>("anArray"));
		Assert.Equal(100, SaveKeys.getCash());
		Assert.Equal(100, PFSaveData.instance.getValue<int>("playerCash"));

		// A key that was never saved reads as its type's default: false, 0 or null.
		Assert.False(PFSaveData.instance.getValue<bool>("never"));
		Assert.Equal(0, PFSaveData.instance.getValue<int>("never"));
		Assert.Null(PFSaveData.instance.getValue<string>("never"));
		Assert.Null(PFSaveData.instance.getValue<List<int>>("never"));
	}

	[Fact]
	public void AnEntryThatCannotBeReadLeavesTheRestOfTheSave()
	{
		Game.Setup();
		SaveKeys.addCash(100);
		PFSaveData.instance.writeDataToDisk();
		string file = File.ReadAllText(PFSaveData.filePath);
		// Adds an entry right after the opening brace whose type the reader cannot read. Reload
		// must skip only that entry, so the cash written above still reads 100.
		File.WriteAllText(PFSaveData.filePath, file.Insert(file.IndexOf('{') + 1, "\"newerKey\": {\"type\": \"double\", \"value\": 1.5},"));

		PFSaveData.reload();
		Assert.Equal(100, SaveKeys.getCash());
	}

	[Fact]
	public void AWeaponsCloneAndItsPrefabShareLevelAndAmmo()
	{
		Game.Setup();
		Game.Boot();
		Item prefab = Prefabs.Rifle.GetComponent<Item>();
		Item clone = Object.Instantiate(Prefabs.Rifle).GetComponent<Item>();

		// The level and ammo are saved through the clone but read through the prefab, so both
		// resolve to the same saved entries.
		SaveKeys.saveItemLevel(clone, 3);
		SaveKeys.saveItemAmmo(clone, 40);

		Assert.Equal(3, SaveKeys.getItemLevel(prefab));
		Assert.Equal(40, SaveKeys.getItemAmmo(prefab));
		// A null item reads as level 0.
		Assert.Equal(0, SaveKeys.getItemLevel(null));
	}
}
