/// <summary>
/// Builds the slash effect tree. Each step's constructor creates a new GameObject, adds the step
/// component and parents it under StaticEffectsSetting.instance, so that instance must exist before
/// Slash_Type is created. Result holds the slash number as a string.
/// </summary>
public class Slash_Type
{
    public Slash_Common Common = new Slash_Common();
    public Slash_Result Result = new Slash_Result();
    public Slash_Attack Attack = new Slash_Attack();
    public Slash_Defence Defence = new Slash_Defence();
}

public class Slash_Common
{
    public Slash_Common_DispLogo DispLogo;

    public Slash_Common()
    {
        DispLogo = new UnityEngine.GameObject().AddComponent<Slash_Common_DispLogo>();
        DispLogo.transform.parent = StaticEffectsSetting.instance.transform;
    }
}

public class Slash_Result
{
    public void SetSlashNumber(string number)
    {
        slashNumber = number;
    }

    public string GetSlashNumber()
    {
        return slashNumber;
    }

    /// <summary>
    /// "7" is the value until SetSlashNumber is first called, and DispSlashNumberScript would then
    /// load the l_card7 texture.
    /// </summary>
    private string slashNumber = "7";
}

public class Slash_Attack
{
    public Slash_Attack_DispSlashNumber DispSlashNumber;

    public Slash_Attack()
    {
        DispSlashNumber = new UnityEngine.GameObject().AddComponent<Slash_Attack_DispSlashNumber>();
        DispSlashNumber.transform.parent = StaticEffectsSetting.instance.transform;
    }
}

public class Slash_Defence
{
    public Slash_Defence_DispSlashNumber DispSlashNumber;

    public Slash_Defence()
    {
        DispSlashNumber = new UnityEngine.GameObject().AddComponent<Slash_Defence_DispSlashNumber>();
        DispSlashNumber.transform.parent = StaticEffectsSetting.instance.transform;
    }
}
