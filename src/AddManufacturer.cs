/*
 * Declares an empty internal class that has only a parameterless constructor.
 */
namespace PriviRex
{
    internal class AddManufacturer
    {
        public AddManufacturer()
        {
        }
    }
}
