/*
 * Round-trips DeploymentURLEncodedData. A value containing a space, "&" and "=" survives ToString
 * and Load, and a dictionary merge adds a second key. Malformed input, including a pair without a
 * value or without a key, makes Load return false, and the broken pair also empties the data.
 */
using System.Collections.Generic;
using VelvaVo;
using Xunit;

public class URLEncodedDataTest
{
	[Fact]
	public void RoundTripsEscapedValuesAndClearsOnMalformedInput()
	{
		DeploymentURLEncodedData data = new DeploymentURLEncodedData();
		data.Set("Top", "Top 01&b=c");
		data.SetFromDictionary(new Dictionary<string, string>(data.ToDictionary()) { { "Head", "Head00" } });

		DeploymentURLEncodedData loaded = new DeploymentURLEncodedData();
		Assert.True(loaded.Load(data.ToString()));
		string value;
		Assert.True(loaded.TryGetValue("Top", out value));
		Assert.Equal("Top 01&b=c", value);
		Assert.Equal("Head00", loaded.ToDictionary()["Head"]);

		Assert.False(loaded.Load("Pattern=a&broken"));
		Assert.Empty(loaded.ToDictionary());
		Assert.False(loaded.Load("=a"));
	}
}
