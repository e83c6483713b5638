/*
 * Tracks health and death: publicOnPlayerDie(true) restores MaxHealth and clears IsDead, and false
 * sets health to 0 and IsDead.
 */
using UnityEngine;

namespace Game.Character.CharacterController
{
    public class Player : MonoBehaviour
    {
        public int MaxHealth = 100;
        public int Health = 100;
        public bool IsDead;


        public void publicOnPlayerDie(bool revive)
        {
            IsDead = !revive;
            Health = revive ? MaxHealth : 0;
        }
    }
}
