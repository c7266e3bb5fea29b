/// <summary>
/// A HeroController whose BoxPrefix is the fixed string "OneSword".
/// </summary>
public class SwordController : HeroController
{
    protected override string BoxPrefix
    {
        get { return "OneSword"; }
    }
}
