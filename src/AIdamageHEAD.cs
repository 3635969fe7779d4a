/*
 * Holds a head hitbox's hit points; the hit that takes them to zero or below sends HeadShot up the
 * parent chain.
 */
using UnityEngine;

[System.Serializable]
   public  class AIdamageHEAD : MonoBehaviour {
   
     public  float hitPoints = 100f;           //current hit points
     
     public virtual void ApplyDamage (float damage) {
         // Once hit points are gone, later hits are ignored.
         if (hitPoints <= 0)
               return;

            hitPoints = hitPoints - damage;
            if (hitPoints <= 0)
                SendMessageUpwards("HeadShot");
      
     }
 }
