/*
 * Defines constants for background indices, selection modes and app settings, plus a process-wide
 * stage state that is stored and read through static methods.
 */
namespace Constans {
	public class Stage {
		public const int Bg1 = 0;
		public const int Bg2 = 1;
		public const int Bg3 = 2;
		public const int Bg4 = 3;
		public const int Bg5 = 4;
		public const int Bg6 = 5;
		/// <summary>
		/// MaxNum equals Bg6, the highest index, not the count of six backgrounds.
		/// </summary>
		public const int MaxNum = 5;
		
		/// <summary>
		/// Shared by all callers, starts at 0 and is not saved, so it resets when the process
		/// restarts.
		/// </summary>
		private static int stage_state;
		
		public static void SetStageState(int arg_stage_state){
			stage_state = arg_stage_state;
		}
		
		public static int GetStageState(){
			return stage_state;
		}
	}
	
	public class SelectMode {
		public const int Multiple = 1;
		public const int Single = 2;
		public const int Switch = 3;
	}
	
	public class APPLI {
		public const string BASEURL = "http://app-host.example/urashima/";
		public const string ESCAPEURL = "http://app-host.example/ap_bana/escape_bana_a.php?";
		public const string VERSION = "101";
		public const string OS = "os=android";
		public const string AID = "aid=YOUR_APP_ID";
		public const string PACKAGE = "com.example.urashima";
	}
}
