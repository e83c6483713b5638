/*
 * Writes the given weapon's ammo count into the ammo label; AmmoText must be assigned before
 * UpdateAmmoText runs.
 */
using Game.Weapons;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Character.CharacterController
{
    public class WeaponController : MonoBehaviour
    {
        public Text AmmoText;


        public void UpdateAmmoText(RangedWeapon weapon)
        {
            AmmoText.text = weapon.AmmoContainer.AmmoCount.ToString();
        }
    }
}
