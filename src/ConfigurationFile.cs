/*
 * Holds two static 40-entry decimal tables that other code can read without an instance. The Start
 * and Update methods are empty.
 */
using UnityEngine;

public class ConfigurationFile : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Indexed 0 to 39, running from 1.2 to 3200000000000. Later entries roughly double each step
    /// (1470000000 to 2960000000), and decimal keeps fractional entries such as 1.2 exact.
    /// </summary>
    public static decimal[] threeSecondOutputDecimal = new decimal[] {
        1.2M,
        4M,
        12M,
        30M,
        64M,
        130M,
        270M,
        550M,
        1120M,
        2400M,
        5000M,
        10200M,
        20500M,
        41300M,
        83100M,
        167100M,
        335900M,
        675200M,
        1360000M,
        2730000M,
        5490000M,
        11030000M,
        22160000M,
        44530000M,
        89510000M,
        179900000M,
        361600000M,
        726810000M,
        1470000000M,
        2960000000M,
        5940000000M,
        11930000000M,
        23970000000M,
        48170000000M,
        96820000000M,
        194610000000M,
        391150000000M,
        786210000000M,
        1590000000000M,
        3200000000000M,
    };
    /// <summary>
    /// Entry 0 is zero and entry 1 is 1.0. From the middle on, each entry is 2.8 times the one
    /// before (6000 to 16800 to 47040), up to 155920000000000000, which decimal holds exactly.
    /// </summary>
    public static decimal[] priceBasicDecimal = new decimal[] {
       0.0M,
       1.0M ,
        4.5M ,
        12M ,
        35M ,
        95M ,
        260M ,
        750M ,
        2200M ,
        6000M ,
        16800M ,
        47040M ,
        131710M ,
        368790M ,
        1030000M ,
        2890000M ,
        8100000M ,
        22670000M ,
        63470000M ,
        177720000M ,
        497610000M ,
        1390000000M ,
        3900000000M ,
        10920000000M ,
        30590000000M ,
        85640000000M ,
        239790000000M ,
        671420000000M ,
        1880000000000M ,
        5260000000000M ,
        14740000000000M ,
        41270000000000M ,
        115550000000000M ,
        323550000000000M ,
        905950000000000M ,
        2540000000000000M ,
        7100000000000000M ,
        19890000000000000M ,
        55680000000000000M ,
        155920000000000000M ,
    };

}
