/*
 * Makes sure the MasterAudio playlist named MusicName is playing, starting it 0.1 s after Start if
 * nothing is playing or a different playlist is loaded.
 */
using UnityEngine;
using DarkTonic.MasterAudio;



public class BGMStayCtrl : MonoBehaviour {
	public  string MusicName = "Cover";
	// Use this for initialization
	void Start () {
		Debug.Log(Application.systemLanguage);
		Invoke("PlayBGM",0.1f);
	}
	
	void PlayBGM()
	{
		if(MasterAudio.OnlyPlaylistController.PlaylistState == PlaylistController.PlaylistStates.Playing)
		{

		}
		else
		{
			MasterAudio.StartPlaylist (MusicName);
		}
		if(MasterAudio.OnlyPlaylistController.PlaylistName != MusicName)
		{
            
			MasterAudio.StartPlaylist (MusicName);
		}
	}
}
