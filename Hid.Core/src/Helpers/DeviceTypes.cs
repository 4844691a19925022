/*
 * Gives each device model number a name, so code can compare or switch on named models instead of
 * raw numbers. A cast from any int still yields a DeviceTypes value when no member matches, such
 * as (DeviceTypes)201, which then prints as the plain number.
 */
namespace Hid.Core.Helpers
{
    /// <summary>
    /// The device's model number. Values must match the numbers the device reports, and both the
    /// names and the numeric values are kept exactly as the device uses them.
    /// </summary>
    public enum DeviceTypes
    {                      
        /// <summary>
        /// As the zero value, NONE is also what default(DeviceTypes) and an unassigned field of
        /// this type hold.
        /// </summary>
        NONE				= 0,        
        DELTA200			= 200,

        /// <summary>
        /// These values are not sorted; new entries must be added with their exact device number.
        /// </summary>
        SELROVIA89_5				= 895,            
        SELROVIA95_1				= 951,                
        SELROVIA95_3_CD			= 953,                
        DELTA2000 			= 202,		        
        DELTA2000_CD	 	= 203,		    
        SWG200				= 1019,
        VARIO_89_5			= 10040,		    
        VARIOplus			= 10430,		  
              
        SPECTRA1600	  		= 10290,
        NOVA_H8		  	    = 10510,		  
        SPECTRA1600_GL	    = 10523,		  
        HT_1600		  	    = 10524,		 
        COSA1600		    = 10525,		  
        SPECTRA2000	  	    = 10540,		  
        SIGMA		  	    = 10570,		  
        HT_2300		  	    = 10571,		  
        HT_1300X	  	    = 10572,		  
        DELAT2000_CD_IV	    = 10590,		 
        HT_2000A	  	    = 10591,		  
        HT_2000B	  	    = 10592,		  
        HT_2000C	  	    = 10593,		  
        VARIOplus_Ind	    = 10620,		  
        HT_3000		  	    = 10622,		  
        KIGAZ900	  	    = 10628,		  
        KIGAZ700	  	    = 10629,		  
        DELTA65_RS232	    = 10631,		  
        HT_1300N	  	    = 10632,		  
        RC_2000		  	    = 10633,		  
        NEVAX_AC_50	  	    = 10634,		  
        HT_1200N		    = 10637,
        HT_1210N		    = 10638,
        HT_1200NL		    = 10639,
        NOVA2000	        = 10690,
        MGAplus	  		    = 10790,		  
        SELROVIA_SPECTRAplus	    = 10830,
        OPTIMA7             = 10831,		    
        AMPRO2000			= 10832,
        RASI700				= 10833,
        /// <summary>
        /// The trailing underscore keeps this name distinct from SELROVIA_SPECTRAplus, which has
        /// the number 10830. AMPRO1000_ does the same for AMPRO1000, at 11072 against 10911.
        /// </summary>
        SELROVIA_SPECTRAplus_	= 10834,
        GasAnalyser	  	    = 10835,			
        OPTIMA7_CA			= 10836,
        RASI700_2			= 10837,
        MGA11				= 10838,  
        HT_2700				= 10839, 
        COSA707				= 10840,
        SPECTRAplus         = 10842,

	    DELTA65				= 10910,
        AMPRO1000			= 10911,
        NOVAplus			= 10930,
        MFplus				= 10990,

        NOVAcompact			= 11020,
        DELTAsmart			= 11070,
        RASI300				= 11071,
        AMPRO1000_			= 11072,
        DELTA65S			= 11074,

        H8R_Ind				= 14000,

        ZRF31				= 11080,
        ZFG				    = 11090,

        /// <summary>
        /// These four entries use their own range, 20001 to 20004, above every model number listed
        /// earlier.
        /// </summary>
        SerialPort			= 20001,
        MultiSerialPort		= 20002,
        Bluetooth			= 20003,
        Ivar				= 20004
    }
}
