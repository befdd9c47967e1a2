using System;
using UnityEngine;

namespace Brilalia
{
    [Serializable]
    public class Weapon
    {
        private string _name;

        /// <summary>
        /// Stores the name unchecked, so a null argument leaves the name null.
        /// </summary>
        public Weapon(string __name)
        {
            _name = __name;
        }

        /// <summary>
        /// Read-only, so only the constructor sets the name.
        /// </summary>
        public string name
        {
            get { return _name; }
        }
    }
}
