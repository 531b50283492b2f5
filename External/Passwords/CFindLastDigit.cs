/*
 * Computes a check digit from the eight low digits of an integer id. The id is set through Id,
 * generateDigit computes the digit, and Digit returns it afterwards.
 */
using System;

using Int16 = System.Int16;

namespace External.Passwords
{
   public class CFindLastDigit
    {
        private int _digit;
        private int _id;
        private int sum; // sum of idnum

        public void generateDigit()
        {
            sum = 0;
            // Math.Pow(100, i)/10 picks the digits at 10^7, 10^5, 10^3 and 10^1, which are added
            // as they are; the digits at 10^6, 10^4, 10^2 and 10^0 are doubled.
            for (int i = 4; i >= 1; i--)
            {
                _digit = (int)(_id /(Math.Pow(100, i)/10)%10);
                sum += _digit;
                _digit= (int)(_id/ (Math.Pow(100, i) / 100) % 10)*2;
                if (_digit > 9)
                {
                    _digit = (_digit / 10) + (_digit % 10);
                }
                sum += _digit;

            }
            // For example, Id 1 gives sum 2, so the digit is 8; a sum ending in 0 gives 0.
            _digit = 10 - sum % 10;
            if (_digit == 10)
            {
                _digit = 0;
            }

        }

        public int Digit { get { return _digit; } }
        public int Id { set { _id = value; } }



    }
}
