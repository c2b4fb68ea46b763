/*
 * Tests the static drive-mapping API against drive names such as "Y:" and "X:". A connection made
 * by one call is seen by later calls until it is removed. A second disconnect fails, and the Ex
 * variants report each refusal as a NetDiskError value.
 */
using Xunit;
using evteRo.ND;

namespace evteRo.Tests
{
   public class NetDiscTests
   {
      [Fact]
      public void ConnectQueryAndDisconnect()
      {
         Assert.True(NetDisc.Connect(@"\\server\share", "Y:"));
         Assert.True(NetDisc.IsConnected("Y:"));
         Assert.Equal(@"\\server\share", NetDisc.GetConnectionPath("Y:"));
         Assert.True(NetDisc.Disconnect("Y:"));
         Assert.False(NetDisc.IsConnected("Y:"));
         // An unmapped drive yields an empty string, not null.
         Assert.Equal("", NetDisc.GetConnectionPath("Y:"));
         Assert.False(NetDisc.Disconnect("Y:"));
      }

      [Fact]
      public void ErrorResults()
      {
         Assert.Equal(NetDiskError.None, NetDisc.ConnectEx(@"\\host\data", null, "X:"));
         // The drive is already mapped, so the request is refused even with a different share and
         // a password.
         Assert.Equal(NetDiskError.AlreadyAssigned, NetDisc.ConnectEx(@"\\host\other", "pw", "X:"));
         // "X" without a colon is rejected as a device name.
         Assert.Equal(NetDiskError.BadDevice, NetDisc.ConnectEx(@"\\host\data", null, "X"));
         // A host with no share name is rejected as a network name.
         Assert.Equal(NetDiskError.BadNetName, NetDisc.ConnectEx(@"\\host", null, "W:"));
         Assert.Equal(NetDiskError.None, NetDisc.GetConnectionError("X:"));
         Assert.Equal(@"\\host\data", NetDisc.GetConnectionPath("X:"));
         Assert.Equal(NetDiskError.None, NetDisc.DisconnectEx("X:", false));
         // The first call already removed the mapping, so this one reports NotConnected.
         Assert.Equal(NetDiskError.NotConnected, NetDisc.DisconnectEx("X:", true));
         Assert.Equal(NetDiskError.NotConnected, NetDisc.GetConnectionError("X:"));
      }
   }
}
