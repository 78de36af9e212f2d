/*
 * One step of a talk script: music, sound, background, up to three character sprites with a focus,
 * speaker name, message and its position, and up to three choices, each with its own tag and point
 * value.
 */
using UnityEngine;


public class TalkData
{
	public int tag;
	public int type;
	public int animation;
	public string bgm;
	public string sound;
	public string background;
	public string background_title;
	public string name;
	public int ch_focus;
	public string ch_left;
	public string ch_center;
	public string ch_right;
	public string message;
	public int message_x;
	public int message_y;
	public string select1_message;
	public string select2_message;
	public string select3_message;
	public int select1_tag;
	public int select2_tag;
	public int select3_tag;
	public int select1_point;
	public int select2_point;
	public int select3_point;
}
