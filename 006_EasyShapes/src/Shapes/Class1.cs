/*
 * Declares an empty class whose parameterless constructor does nothing and that holds no state.
 */
namespace Shapes
{
    public class Class1
    {
        public Class1()
        {
        }
    }
}
