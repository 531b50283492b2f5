/*
 * Checks whether a digit string passes either of two checksums: a Luhn-style check for 11 to 19
 * digits, or a weighted mod-11 check for 8 or 9 digits padded to 9. CreditCardCheck accepts the
 * string when either check passes. Both checks parse each character as a digit, so a non-digit
 * character throws from int.Parse.
 */
using System;

using Int16 = System.Int16;


namespace External.Passwords
{
   public class CCreditCard
    {
       static int strlen(string str)
       {
           return str.Length;
       }

       /// <summary>
       /// A null string throws from strlen rather than returning false.
       /// </summary>
       public static bool CreditCardCheck(string israNumber)
       {
           if (CheckAllCard(israNumber) || CheckIsracard(israNumber))
           {
               return true;
           }
           return false;
       }
       public static bool  CheckAllCard(string israNumber)
       {
           // Only lengths 11 to 19 are checked; shorter or longer strings return false without
           // parsing.
           if ((strlen(israNumber) > 10) && (strlen(israNumber) < 20))
           {
               // convert the string to int array
               int[] id = new int[strlen(israNumber)];
               for (int i = 0; i < strlen(israNumber); i++)
               {
                   id[i] = int.Parse(israNumber[i].ToString());

               }

               // create array with how much each digit must multiplying
               int[] multiply = new int[strlen(israNumber)];
               // Weights alternate 1 and 2 starting from the rightmost digit, so the last digit
               // always gets weight 1.
               int incNum = 1;
               for (int i = strlen(israNumber) - 1; i >= 0; i--)
               {
                   multiply[i] = incNum;
                   if (incNum == 1)
                   {
                       incNum = 2;
                   }

                   else
                   {
                       incNum = 1;
                   }

               }

               //mulntiply the number array and the the increnum to create a new multiply number
               for (int i = 0; i < strlen(israNumber); i++)
               {
                   // After this loop multiply holds the weighted digits rather than the weights.
                   multiply[i] = id[i] * multiply[i];

               }

               // create to big digits to one digit
               for (int i = 0; i < strlen(israNumber); i++)
               {
                   // A doubled digit is at most 18 and is reduced to the sum of its digits, for
                   // example 7*2=14 becomes 1+4=5.
                   int tmp_j = multiply[i] / 10;
                   int tmp_i = multiply[i] % 10;
                   multiply[i] = tmp_j + tmp_i;

               }

               // sum all digits; the number is valid if the sum divides by 10
               int finalCheck = 0;
               for (int i = 0; i < strlen(israNumber); i++)
               {
                   finalCheck += multiply[i];

               }
               if (finalCheck % 10 == 0)
               {
                   return true;
               }
               return false;
           }
           else
           {
               return false;
           }
       }

       public static bool CheckIsracard(string israNumber)
       {
           if (strlen(israNumber) == 8 || strlen(israNumber) == 9) //check the length of the id card if either 8 or 9 if 8 than add '0' at the beggining of the id string
           {
               // Padding with a leading zero does not change the sum, because that zero gets
               // weight 9 and adds nothing.
               if (strlen(israNumber) == 8)
               {
                   israNumber = '0' + israNumber;
               }

               
               int[] id = new int[strlen(israNumber)]; 
               for (int i = 0; i < strlen(israNumber); i++)
               {
                   id[i] = int.Parse(israNumber[i].ToString()); // convert the string to int array

               }

               int[] multiply = new int[strlen(israNumber)]; //create array with how much each digit must mulipling

               for (int i = 0; i < strlen(israNumber); i++)
               {
                   // Weights run from 9 down to 1, starting at the leftmost digit of the padded
                   // nine digits.
                   multiply[i] = 9 - i;
               }

               for (int i = 0; i < strlen(israNumber); i++)
               {
                   multiply[i] = id[i] * multiply[i];
               }

               int finalcheck = 0;

               for (int i = 0; i < strlen(israNumber); i++)
               {
                    finalcheck += multiply[i];                // plus all numbers

               }

               
               // For example "000000019" gives 1*2 + 9*1 = 11, so it passes.
               if (finalcheck % 11 == 0)
               {
                    return true;
               }

               return false;    
           }

           return false;
       }



    }
}
