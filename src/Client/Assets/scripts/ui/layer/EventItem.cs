/*
 * Holds the label of one match event entry and has no behaviour of its own.
 */
using UnityEngine;

public class MatchEventItem : MonoBehaviour
{
	public UILabel m_text;
}
