using System;

namespace VL1.Col
{
    /// <summary>
    /// The registration code, saved first in main.vl. Nothing is checked against it.
    /// </summary>
    public class Register
    {
        public string regCode;

        public Register(string regCode)
        {
            this.regCode = regCode;
        }

        public Register(int regCode)
        {
            this.regCode = regCode.ToString();
        }
    }
}
