/// <summary>
/// Named screen aspect ratios, with AR_OTHER for any other ratio.
/// </summary>
public enum AspectRatio
{
    AR_5_4,
    AR_4_3,
    AR_3_2,
    AR_16_10,
    AR_5_3,
    AR_16_9,
    AR_19_9,
    AR_OTHER
}
