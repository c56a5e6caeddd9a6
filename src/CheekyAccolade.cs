/// <summary>
/// Accolade with localized Cheeky texts, its own sprite number, a score of 10 and the Cheeky flag.
/// </summary>
public class CheekyAccolade : AccoladeBase
{
    public CheekyAccolade()
    {
        name = TextManager.getTextManager().GetText("Accolade_Cheeky_Name");
        description = TextManager.getTextManager().GetText("Accolade_Cheeky_Desc");
        spriteNumber = 62464;
        score = 10;
        flagEnum = AccoladesEnum.Cheeky;
    }
}
