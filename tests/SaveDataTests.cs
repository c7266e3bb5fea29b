/*
 * Round-trips each save format through its writer and reader, and checks that no saved value shows
 * up in the file as plain text. The IOs table maps a file name to its data type and to writer and
 * reader delegates. The theory fills two records by reflection, writes them to this test's temp
 * folder and reads them back. It then compares every public declared field and scans the raw file
 * text for each value. A second test writes an Upgrade with an empty jobName, reads it back and
 * writes it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Each save file written by its *DataIO reads back as written, and holds no value in clear text.</summary>
public class SaveDataTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance per test, so each test gets its own folder, and Dispose
    /// deletes it recursively.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory("castle-save-").FullName;

    /// <summary>
    /// Keys must match the theory's InlineData names, since the lookup by name throws for a key
    /// that is missing.
    /// </summary>
    static readonly Dictionary<string, (Type type, Action<IList, string> write, Func<string, IList> read)> IOs = new()
    {
        ["Player"] = Io<PlayerData>(PlayerDataIO.WritePlayerData, PlayerDataIO.ReadPlayerData),
        ["GameSystem"] = Io<GameSystemData>(GameSystemDataIO.WriteGameSystemData, GameSystemDataIO.ReadGameSystemData),
        ["CharacterList"] = Io<CharacterListData>(CharacterListDataIO.WriteCharacterData, CharacterListDataIO.ReadCharacterListData),
        ["CastleBow"] = Io<CastleBowData>(CastleBowDataIO.WriteCastleBowData, CastleBowDataIO.ReadCastleBowData),
        ["Soldier"] = Io<SoldierData>(SoldierDataIO.WriteSoldierData, SoldierDataIO.ReadSoldierData),
        ["Skill"] = Io<SkillData>(SkillDataIO.WriteSkillData, SkillDataIO.ReadSkillData),
        ["Upgrade"] = Io<Upgrade>(UpgradeSystemIO.WriteUpgradeSystem, UpgradeSystemIO.ReadUpgradeSystem),
        ["Treasure"] = Io<TreasureData>(TreasureDataIO.WriteTreasureData, TreasureDataIO.ReadTreasureData),
        ["Key"] = Io<KeyData>(KeyDataIO.WriteKeyData, KeyDataIO.ReadKeyData),
        ["Achievements"] = Io<AchievementsData>(AchievementsDataIO.WriteAchievementsData, AchievementsDataIO.ReadAchievementsData),
        ["CastleWizardT"] = Io<CastleWizardTData>(CastleWizardTDataIO.WriteCastleWizardTData, CastleWizardTDataIO.ReadCastleWizardTData),
        ["CastleWizardF"] = Io<CastleWizardFData>(CastleWizardFDataIO.WriteCastleWizardFData, CastleWizardFDataIO.ReadCastleWizardFData),
        ["CastleMusket"] = Io<CastleMusketData>(CastleMusketDataIO.WriteCastleMusketData, CastleMusketDataIO.ReadCastleMusketData),
    };

    /// <summary>
    /// Wraps the typed writer and reader in IList-based delegates so one table can hold every type.
    /// The cast to List&lt;T&gt; throws if it is handed a list of another element type.
    /// </summary>
    static (Type, Action<IList, string>, Func<string, IList>) Io<T>(Action<List<T>, string> write, Func<string, List<T>> read)
        where T : ScriptableObject
    {
        return (typeof(T), (list, path) => write((List<T>)list, path), path => read(path));
    }

    public SaveDataTests()
    {
        Engine.NewScene();
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    // Two records per file; every field is off its default in at least one, and no two numbers agree.
    static object Value(Type type, int field, int record)
    {
        // Field 0 gives 7100 and field 1 gives 7137, and record 1 adds 1000 (8100, 8137). Since
        // 1000 is not a multiple of 37, no int in one record equals any int in the other.
        if (type == typeof(int)) return 7100 + 37 * field + 1000 * record;
        // Record 1 flips each field's parity, so every bool field is true in one record and false
        // in the other.
        if (type == typeof(bool)) return (field + record) % 2 == 0;
        // All string fields in a record share one value, and only the two records differ.
        if (type == typeof(string)) return "LancerExpert" + record;
        // Any other field type gets a GameObject, and SetValue throws if the field cannot hold
        // one.
        return new GameObject("LongBowMaster" + record);
    }

    static string Plain(object value)
    {
        // A GameObject compares by name because the read-back record holds a different object.
        // Everything else uses ToString, so a bool is compared and searched as True or False.
        return value is GameObject go ? go.name : value.ToString();
    }

    [Theory]
    [InlineData("Player")]
    [InlineData("GameSystem")]
    [InlineData("CharacterList")]
    [InlineData("CastleBow")]
    [InlineData("Soldier")]
    [InlineData("Skill")]
    [InlineData("Upgrade")]
    [InlineData("Treasure")]
    [InlineData("Key")]
    [InlineData("Achievements")]
    [InlineData("CastleWizardT")]
    [InlineData("CastleWizardF")]
    [InlineData("CastleMusket")]
    public void SaveFileRoundTripsEncrypted(string name)
    {
        var (type, write, read) = IOs[name];
        // DeclaredOnly limits the check to the data class's own public fields and leaves out
        // inherited members.
        FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        MethodInfo create = typeof(ScriptableObject).GetMethod("CreateInstance").MakeGenericMethod(type);
        // The list is created as List<T> of the record type because the write delegate casts it to
        // that type.
        IList records = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
        for (int r = 0; r < 2; r++)
        {
            object data = create.Invoke(null, null);
            for (int f = 0; f < fields.Length; f++)
                fields[f].SetValue(data, Value(fields[f].FieldType, f, r));
            records.Add(data);
        }
        string path = Path.Combine(dir, name + ".xml");

        write(records, path);
        IList back = read(path);

        // Both lists are indexed by r below, so exactly two records must come back in the written
        // order.
        Assert.Equal(2, back.Count);
        string text = File.ReadAllText(path);
        for (int r = 0; r < 2; r++)
            foreach (FieldInfo field in fields)
            {
                string expected = Plain(field.GetValue(records[r]));
                Assert.Equal(expected, Plain(field.GetValue(back[r])));
                // The file must not contain the plain form of any value, such as 7100 or
                // LancerExpert0, which is what makes this the encryption check.
                Assert.DoesNotContain(expected, text);
            }
    }

    [Fact]
    public void UpgradeReadBackWithoutAJobNameSavesAgain()
    {
        string path = Path.Combine(dir, "Upgrade.xml");
        Upgrade upgrade = ScriptableObject.CreateInstance<Upgrade>();
        // An empty jobName is the case under test, and the file written from it must still read
        // back and save again.
        upgrade.jobName = "";
        upgrade.atkInc_LV = 3;
        UpgradeSystemIO.WriteUpgradeSystem(new List<Upgrade> { upgrade }, path);

        // The file is read and rewritten onto the same path, and the level 3 set above must
        // survive both passes.
        UpgradeSystemIO.WriteUpgradeSystem(UpgradeSystemIO.ReadUpgradeSystem(path), path);
        Assert.Equal(3, UpgradeSystemIO.ReadUpgradeSystem(path)[0].atkInc_LV);
    }
}
