/*
 * Awake publishes the newest instance in the static Instance, through which callers reach the
 * player and its weapon controller.
 */
using UnityEngine;

namespace Game.Character.CharacterController
{
    public class PlayerManager : MonoBehaviour
    {
        public static PlayerManager Instance;

        public Player Player;
        public WeaponController WeaponController;


        private void Awake()
        {
            Instance = this;
        }
    }
}
