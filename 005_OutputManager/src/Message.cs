/*
 * Pairs one Level with its text; OutputManager stores these and filters them by the public level
 * field.
 */
namespace OutputManager
{
    using System;

    public class Message
    {
        public Level level;
        private String message;

        public Message(Level l, String s)
        {
            this.level = l;
            this.message = s;
        }

        public String GetMessage()
        {
            return this.message;
        }
    }
}
