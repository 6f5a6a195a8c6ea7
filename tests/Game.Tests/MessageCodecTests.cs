/*
 * Round-trips a ResetFightProArrayReq through the network codec. Sample builds a request with one
 * entry in each nested list. Encode wraps it in a request message whose head carries version, type
 * and code, then serializes it into a connection-sized buffer. The first test reads the head back,
 * then the body from the offset just past the head. The second test checks that a head read from
 * too few bytes, and a body with an unregistered code, both throw.
 */
using System;
using System.Collections.Generic;
using TaltaNex.Network;
using Xunit;

public class MessageCodecTests
{
	static JR_MessageCodec Codec()
	{
		new GameRun().Dispose();
		// getInstance hands back one shared codec, and every call to Codec registers the request
		// assembly on it again, so the tests rely on repeated registration of the same assembly
		// being accepted.
		JR_MessageCodec codec = JR_MessageCodec.getInstance();
		codec.addAssembly(typeof(ResetFightProArrayReq).Assembly);
		return codec;
	}

	static byte[] Encode(ResetFightProArrayReq req, out int length)
	{
		JR_Message package = new JR_Message();
		package.head = new JRCom_MessageHead();
		package.head.version = JR_NetContants.JR_PROTOCL_VERSION;
		package.head.type = JR_NetContants.JR_PROTOCL_REQ;
		package.head.code = MessageCodeConfig.ResetFightProArrayReq_Code;
		package.message = req;
		// serializeMessage fills this buffer, passed by ref, and returns how many bytes it wrote;
		// that count is the message length the test compares with the head.
		byte[] buffer = new byte[JR_NetContants.JR_CONNECTION_BUFFER_SIZE];
		length = Codec().serializeMessage(package, ref buffer);
		return buffer;
	}

	static ResetFightProArrayReq Sample()
	{
		ResetFightProArrayReq req = new ResetFightProArrayReq();
		req.token = "tok";
		req.palyerArrayInfoList = new List<PlayerArrayInfo>();
		PlayerArrayInfo info = new PlayerArrayInfo();
		info.array_pos = 3;
		info.player_plant_id = "p-7";
		req.palyerArrayInfoList.Add(info);
		req.propertyArrayPlantList = new List<PropertyArrayPlant>();
		PropertyArrayPlant plant = new PropertyArrayPlant();
		plant.arrayType = 2;
		// A non-ASCII id checks that multi-byte text comes back unchanged.
		plant.playerPlantId = "植物";
		req.propertyArrayPlantList.Add(plant);
		return req;
	}

	[Fact]
	public void RequestWithNestedListRoundTripsThroughDesBody()
	{
		int length;
		byte[] buffer = Encode(Sample(), out length);
		JRCom_MessageHead head;
		Codec().deserializeHead(buffer, 0, out head);
		Assert.Equal(length, head.length);
		// The body is the bytes after the fixed-size head, and its length must come out as a
		// multiple of 8.
		Assert.Equal(0, (head.length - JR_NetContants.JR_PROTOCOL_HEAD_LENGTH) % 8);
		object body;
		Codec().deserializeBody(buffer, JR_NetContants.JR_PROTOCOL_HEAD_LENGTH,
			head.length - JR_NetContants.JR_PROTOCOL_HEAD_LENGTH, head.code, out body);
		ResetFightProArrayReq back = Assert.IsType<ResetFightProArrayReq>(body);
		Assert.Equal("tok", back.token);
		Assert.Equal(3, back.palyerArrayInfoList[0].array_pos);
		Assert.Equal("p-7", back.palyerArrayInfoList[0].player_plant_id);
		Assert.Equal(2, back.propertyArrayPlantList[0].arrayType);
		Assert.Equal("植物", back.propertyArrayPlantList[0].playerPlantId);
	}

	[Fact]
	public void TruncatedHeadAndUnknownCodeAreRefused()
	{
		JRCom_MessageHead head;
		// Twenty bytes must raise an Exception whose message mentions the length; a body with code
		// 999999, which nothing registers, must raise one naming the undefined code.
		Exception truncated = Assert.Throws<Exception>(() => Codec().deserializeHead(new byte[20], 0, out head));
		Assert.Contains("length error", truncated.Message);
		object body;
		Exception unknown = Assert.Throws<Exception>(() => Codec().deserializeBody(new byte[16], 0, 16, 999999, out body));
		Assert.Contains("message code not defined", unknown.Message);
	}
}
