/*
 * Declares shared enums for GUI pages, weapon fire modes, ammo counting and pickup kinds; fireMode
 * and FireMode are separate types.
 */
using UnityEngine;

 [System.Serializable]
   public enum Page {None,Main,Options};

 [System.Serializable]
   public enum fireMode {none,semi,auto,burst,launcher};
   
   [System.Serializable]
   public enum FireMode { semi,auto }

[System.Serializable]
   public enum Ammo { Magazines, Bullets }

[System.Serializable]
   public enum PickupType {Health,Rockets,Magazines,SniperMagazines,Shells,Projectiles,StickGrenades} 
