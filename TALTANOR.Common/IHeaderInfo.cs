/*
 * Contract for objects carrying a record's header details, all readable and writable, with the
 * year held as an integer and every other field as a string.
 */
namespace TALTANOR.Common
{
    public interface IHeaderInfo
    {
        int Year
        {
            get;
            set;
        }

        string Make
        {
            get;
            set;
        }

        string Model
        {
            get;
            set;
        }

        string TestSensor
        {
            get;
            set;
        }

        string TestConditionResult
        {
            get;
            set;
        }
       
        
    }
}
