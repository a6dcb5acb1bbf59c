/*
 * Holds a country code and name, set once by the constructor and read inside the assembly through
 * getCode and getName.
 */
namespace FenvaLio.SightMax.GeoLocator
{
    class Country
    {
        private string code;
        private string name;

        internal Country(string code, string name)
        {
            this.code = code;
            this.name = name;
        }

        internal string getCode()
        {
            return code;
        }

        internal string getName()
        {
            return name;
        }
    }
}
