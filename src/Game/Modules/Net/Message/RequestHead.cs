/*
 * Base class for game requests, adding id at field 10 and token at field 11.
 */
using TaltaNex.Network;

public class RequestHead : JR_BaseRequestHead
{
    [JR_Field(fieldIndex = 10)]
    public int id;

    [JR_Field(fieldIndex = 11)]
    public string token;

}
