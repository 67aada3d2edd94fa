/// <summary>
/// Resources/Json/Pass: for each module, the pass tokens ("M30P/C100P") that its games must have
/// written before the next module opens.
/// </summary>
public class Pass
{
    public PassWord _PassWord;
}

public class PassWord
{
    public string Book1Module2;
    public string Book1Module3;
    public string Book1Module4;
    public string Book1Module5;
    public string Book2Module2;
    public string Book2Module3;
    public string Book2Module4;
    public string Book2Module5;
}
