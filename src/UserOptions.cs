using UnityEngine;


[System.Serializable]
public class UserOptions {
	public Control ctrl;

	/// <summary>
	/// Sounds are between 0.1 and 1
	/// </summary>

	[Range(0.1f, 1)]public float volume;

	/// <summary>
	/// Tilt Sens.
	/// </summary>
	[Range(0.1f, 1)]public float tiltSens;

	/// <summary>
	/// Steering Sens.
	/// </summary>
	[Range(0.1f, 1)]public float steeringSens;

	/// <summary>
	/// Music On/Off.
	/// </summary>
	public bool music;

	/// <summary>
	/// Sound Fx On/Off flag.
	/// </summary>
	public bool soundFx;

	/// <summary>
	/// UI Sounds On/Off
	/// </summary>
	public bool uiSound;

	/// <summary>
	/// Current cam id.
	/// </summary>
	public int currentCamInd;

	/// <summary>
	/// Graphic quality.
	/// </summary>
	public GraphicQuality graphicQuality;
	
	/// <summary>
	/// Resolution.
	/// </summary>
	public ScreenResolution 	resolution;
	public bool colorFx;
	public bool dof;
	public bool assist;

	/// <summary>
	/// Filled elsewhere; Clone does not copy it.
	/// </summary>
	public int[] orgScreenSize; //saved original resolution size for screen size

	public UserOptions() {
		this.ctrl 				= Control.SemiAuto;
		this.volume 			= 0.6f;
		this.steeringSens		= 1;
		this.tiltSens 			= 1;
		this.music				= true;
		this.currentCamInd 		= 0;
		this.graphicQuality 	= GraphicQuality.HIGH;
		this.resolution			= ScreenResolution.HIGH;
		this.soundFx			= false;
		this.uiSound			= true;
		this.colorFx			= false;
		this.assist				= true;
		this.dof				= true;
	}

	/// <summary>
	/// Copies every setting except orgScreenSize.
	/// </summary>
	public void Clone(UserOptions _defaultOptions){
		this.ctrl 				= _defaultOptions.ctrl;
		this.volume 			= _defaultOptions.volume;
		this.steeringSens		= _defaultOptions.steeringSens;
		this.tiltSens 			= _defaultOptions.tiltSens;
		this.music				= _defaultOptions.music;
		this.soundFx			= _defaultOptions.soundFx;
		this.uiSound			= _defaultOptions.uiSound;
		this.currentCamInd 		= _defaultOptions.currentCamInd;
		this.graphicQuality 	= _defaultOptions.graphicQuality;
		this.resolution			= _defaultOptions.resolution;
		this.colorFx			= _defaultOptions.colorFx;
		this.assist				= _defaultOptions.assist;
		this.dof				= _defaultOptions.dof;
	}

	/// <summary>
	/// True for both tilt control modes.
	/// </summary>
	public bool TiltActive(){
		return this.ctrl.Equals(Control.TiltAuto) || this.ctrl.Equals(Control.TiltManual);
	}
}
