/*
 * Drives KeyLockOperate against a programmer on COM3. Lock and key numbers written there must read
 * back, and malformed numbers must be refused without changing what was stored. The key's clock
 * must match the computer's. Lock entries in the key are added, updated and deleted, and they are
 * capped at 100 until the key is cleared.
 */
using System;
using System.Globalization;
using Common;
using Xunit;

namespace Tests
{
    /// <summary>Lock and key programming, against the stand-in programmer on COM3.</summary>
    public class KeyLockTests
    {
        const string Port = "COM3";

        [Fact]
        public void FindsThePortAndKeepsLockAndKeyNumbers()
        {
            Assert.Equal(Port, KeyLockOperate.GetComNumber());
            Assert.True(KeyLockOperate.WriteLockCode(Port, "1-3-98-83"));
            Assert.Equal("1-3-98-83", KeyLockOperate.ReadLockCode(Port));
            Assert.True(KeyLockOperate.WriteKeyCode(Port, "200-0-7-255"));
            Assert.Equal("200-0-7-255", KeyLockOperate.ReadKeyCode(Port));
            // A port with no programmer answers null rather than throwing.
            Assert.Null(KeyLockOperate.ReadLockCode("COM1"));

            Assert.False(KeyLockOperate.WriteLockCode(Port, "1-3-98"));
            Assert.False(KeyLockOperate.WriteKeyCode(Port, "1-3-98-256"));
            // Three parts, or a part above 255, make the write fail, and the key number stored
            // before stays in place.
            Assert.Equal("200-0-7-255", KeyLockOperate.ReadKeyCode(Port));
        }

        [Fact]
        public void KeyTimeIsTheComputersTimeAfterWriting()
        {
            Assert.True(KeyLockOperate.WriteKeyTime(Port));
            DateTime read = DateTime.ParseExact(KeyLockOperate.ReadKeyTime(Port), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            // The read time may be up to one second ahead of the computer's clock or up to three
            // seconds behind it.
            Assert.InRange((DateTime.Now - read).TotalSeconds, -1, 3);
        }

        [Fact]
        public void LocksInTheKey()
        {
            DateTime begin = new DateTime(2009, 10, 2), end = new DateTime(2009, 12, 31);
            Assert.True(KeyLockOperate.ClearLockCodeInKey(Port));
            Assert.Equal("OK", KeyLockOperate.AddLockCodeToKey(Port, "1-2-3-4", begin, end));
            // Adding a lock that is already in the key with a new end date updates it instead of
            // adding a second entry.
            Assert.Equal("UpdateOK", KeyLockOperate.AddLockCodeToKey(Port, "1-2-3-4", begin, end.AddDays(-1)));
            Assert.Equal("Failed", KeyLockOperate.AddLockCodeToKey(Port, "1-2-x-4", begin, end));
            // A code with three parts gives null, while a code with a non-numeric part gives
            // "Failed".
            Assert.Null(KeyLockOperate.AddLockCodeToKey(Port, "1-2-3", begin, end));
            Assert.Equal("OK", KeyLockOperate.DeleteLockCodeFromKey(Port, "1-2-3-4"));
            Assert.Equal("LockNotFound", KeyLockOperate.DeleteLockCodeFromKey(Port, "1-2-3-4"));

            for (int i = 0; i < 100; i++)
                Assert.Equal("OK", KeyLockOperate.AddLockCodeToKey(Port, "9-9-" + i + "-1", begin, end));
            // The hundred entries added above fill the key, so the 101st gives OverFlow until the
            // key is cleared.
            Assert.Equal("OverFlow", KeyLockOperate.AddLockCodeToKey(Port, "9-9-100-1", begin, end));
            Assert.True(KeyLockOperate.ClearLockCodeInKey(Port));
            Assert.Equal("OK", KeyLockOperate.AddLockCodeToKey(Port, "9-9-100-1", begin, end));
        }
    }
}
