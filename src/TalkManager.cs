/*
 * Parses the named file into a local TalkData list through XmlParser.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalkManager : SingletonTemplete<TalkManager> {
	
	public void parser(string fileName) {
		List<TalkData> datas = XmlParser.Read<TalkData>(fileName);
	}
	
}
