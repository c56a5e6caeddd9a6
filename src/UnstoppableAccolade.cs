/// <summary>
/// Accolade scoring 15 with localized Unstoppable text, its own sprite number and the Unstoppable
/// flag.
/// </summary>
public class UnstoppableAccolade : AccoladeBase
{
    public UnstoppableAccolade()
    {
        name = TextManager.getTextManager().GetText("Accolade_Unstoppable_Name");
        description = TextManager.getTextManager().GetText("Accolade_Unstoppable_Desc");
        spriteNumber = 62465;
        score = 15;
        flagEnum = AccoladesEnum.Unstoppable;
    }
}
