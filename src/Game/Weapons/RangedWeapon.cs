/*
 * A weapon component whose serializable container holds its current ammo count.
 */
using System;
using UnityEngine;

namespace Game.Weapons
{
    [Serializable]
    public class AmmoContainer
    {
        public int AmmoCount;
    }

    public class RangedWeapon : MonoBehaviour
    {
        public AmmoContainer AmmoContainer = new AmmoContainer();
    }
}
