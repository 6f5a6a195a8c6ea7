/*
 * Base classes for request and response messages; response heads carry indexed error fields.
 */
using UnityEngine;
namespace TaltaNex.Network
{
	public class JR_BaseRequestHead
	{	
		public bool slient = false;
	}
	public class JR_BaseResponseHead
	{
		[JR_Field(fieldIndex = 10)]
		public int errorCode;

		[JR_Field(fieldIndex = 11)]
		public string errorMessage;             
	}

}
