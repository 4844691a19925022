/*
 * Numeric codes for language and region settings. The values are sparse, with none as 0 and
 * unknown as 3580, so a received number outside these codes has no named member.
 */
namespace Hid.Core.Helpers
{
    public enum CountryCodeType
    {
        none = 0,
    
        de_DE = 490,
    
        en = 10,
        en_US = 100,
    
        nl_NL = 310,
        nl_BE = 320,
        fr_BE = 321,
        fr_FR = 330,
        es_ES = 340,
    
        hu_HU = 360,
    
        hr_HR = 385,
        sl_SL = 386,
    
        it_IT = 390,
    
        de_CH = 410,
        fr_CH = 411,
        it_CH = 412,
    
        cs_CS = 420,
        de_AT = 430,
        en_GB = 440,
    
        pl_PL = 480,
    
        ru_RU = 700,
    
        ja_JA = 810,
    
        tr_TR = 900,   // Tuerkisch
    
        unknown = 3580

    }
}
