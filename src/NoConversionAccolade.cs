/// <summary>
/// Accolade scoring 20 with localized NoConversion text and its own sprite, flagged as NoConvert, a
/// name that differs from its text key.
/// </summary>
public class NoConversionAccolade : AccoladeBase
{
    public NoConversionAccolade()
    {
        name = TextManager.getTextManager().GetText("Accolade_NoConversion_Name");
        description = TextManager.getTextManager().GetText("Accolade_NoConversion_Desc");
        spriteNumber = 62467;
        score = 20;
        flagEnum = AccoladesEnum.NoConvert;
    }
}
