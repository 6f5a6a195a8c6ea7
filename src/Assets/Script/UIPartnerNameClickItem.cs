using UnityEngine;




/// <summary>
/// attach to plantnameitem which can be clicked
/// </summary>
public class UIPartnerNameClickItem : MonoBehaviour {

	public int m_plantId = 0;
}
