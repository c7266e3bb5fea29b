/// <summary>
/// A lancer hero that uses all of HeroController, striking with the child boxes LancerAttack or
/// LancerSkill1 to LancerSkill3.
/// </summary>
public class LancerController : HeroController
{
    protected override string BoxPrefix
    {
        get { return "Lancer"; }
    }
}
