/*
 * Box returns one of two shared boxed booleans, so repeated calls reuse those objects instead of
 * boxing anew.
 */
namespace Jayrock
{
    #region Imports

    using System;

    #endregion

    sealed class BooleanObject
    {
        public static readonly object True = true;
        public static readonly object False = false;

        public static object Box(bool value)
        {
            return value ? True : False;
        }
        
        private BooleanObject() { throw new NotSupportedException(); }
    }
}
