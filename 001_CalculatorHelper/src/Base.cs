/*
 * Abstract project data holding a program string; subclasses implement saving and loading, and the
 * copy constructor copies only that string.
 */
namespace CalculatorHelper
{
    public abstract class Base
    {
        public string program;

        public abstract bool Save(string filename);
        public abstract bool Load(string filename, string prog);

        public Base() { }
        public Base(string program)
        {
            this.program = program;
        }
        public Base(Base source)
        {
            this.program = source.program;
        }
    }
}
