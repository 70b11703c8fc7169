/*
 * Holds game state as static fields that the scripts read and write; statics keep their values
 * across scene loads, so each script resets what it needs.
 */
using UnityEngine;

struct GameV {
	
	
		public static string dificulty = "easy"; 				//easy - hard
		public static string mode = "level";					//level - survival
		public static int pontos;
		public static int totalbolas;
		public static int bolasjogadas;
		public static int lata;
		public static float recordeasy;
		public static float recordhard;
		public static Vector3 posbolainicial;
		public static bool music;
		public static bool sound;
		public static bool menukey;
		public static bool loadkey;
}
