/// <summary>
/// Constants for this pass: three prop ids and the slider's solved ratio.
/// </summary>
public class PassFiveDictoryTable
{
    public const int Prop_zhugan = 503;
    public const int Prop_duanchangcao = 504;
    public const int Prop_wutou = 507;

    public const float EndValue_hkPosBi = 0.614f;
}
