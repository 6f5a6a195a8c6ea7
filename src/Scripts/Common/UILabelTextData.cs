/*
 * Sets the text of active labels whose names begin with the prefix. The rest of each name is
 * matched to a public field of StringInfo, read with no instance, and the label shows what
 * StringInfo.getString returns for that field's string value.
 */
using UnityEngine;
using System;
using System.Reflection;

[ExecuteInEditMode]
public class UILabelTextInit : MonoBehaviour
{
    private static string FIXEDLABEL_BEGINNER = "FixedLabel_";
	public static void InitText()
	{
		UILabel[] labelarr = NGUITools.FindActive<UILabel>();
		
		for(int i=0;i<labelarr.Length;i++)
		{
            int index=labelarr[i].name.IndexOf(FIXEDLABEL_BEGINNER);
			// Only names starting with the prefix count; FixedLabel_Title looks up the field
			// Title.
			if(index==0)
			{
				string str = labelarr[i].name.Substring(index + FIXEDLABEL_BEGINNER.Length);
				Type type = typeof(StringInfo);
				FieldInfo[] fieldinfos =type.GetFields();
				foreach (FieldInfo info in fieldinfos)
				{
					if ((info.Name == str))
					{
						Debug.Log(info.Name + "=" + StringInfo.getString((string)info.GetValue(null)));
						labelarr[i].text = StringInfo.getString((string)info.GetValue(null));
					}

				}
				
			}
		}
	}
}
