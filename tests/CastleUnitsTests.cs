using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CastleUnitsTests : SceneTest
{
    readonly ITestOutputHelper o;
    public CastleUnitsTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Explore()
    {
        StartBattle();
        PlayerController p = PlayerController.instance;
        var hero = MySoldierManager.instance.swordController;
        Run("wait 1");
        p.TakeDamage(40);
        hero.currentHp -= 40;
        Run("ItemCoolTimeController.PlayerHP_Btn");
        for (int i = 0; i < 14; i++)
        {
            Run("wait 0.5");
            o.WriteLine($"t={Time.time} castle {p.currentHp}/{p.maxHp} hero {hero.currentHp} floats " + string.Join(",", Object.FindObjectsOfType<FloatingTextController>().Select(f => f.transform.parent.name + ":" + f.GetComponent<UnityEngine.UI.Text>().text)));
        }
        foreach (var e in Engine.Errors) o.WriteLine(e.ToString());
    }
}
