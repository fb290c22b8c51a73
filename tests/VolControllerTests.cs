/*
 * Checks VolController's gain on raw 16-bit sample buffers passed as pointers. A TONE_TABLE
 * registered by address supplies the levels. The controller reads the table at each call, so a
 * test can change one of its fields and the next call uses the new value. The fixed blocks pin the
 * managed arrays while the controller changes them in place.
 */
using Xunit;

public unsafe class VolControllerTests
{
    /// <summary>
    /// len counts bytes, not samples.
    /// </summary>
    static short[] Mic(VolController vol, short[] samples, int len)
    {
        fixed (short* buffer = samples)
        {
            Assert.True(vol.MicVolumeAmplifier((sbyte*)buffer, len));
        }
        return samples;
    }

    static bool Incoming(VolController vol, short[] samples, int status)
    {
        fixed (short* buffer = samples)
        {
            return vol.IncomingVolumeAmplifier((byte*)buffer, samples.Length * 2, status);
        }
    }

    [Fact]
    public void MicLevelComesFromTheRegisteredTable()
    {
        VolController vol = new VolController();
        TONE_TABLE table = new TONE_TABLE();
        table.ucMicLevel = 8;
        // Before any table is registered the mic level reads as 5, and setMicValue writes through
        // to the registered table.
        Assert.Equal(5, vol.getMicValue());
        Assert.False(vol.RegisterVolumeController(null));
        Assert.True(vol.RegisterVolumeController(&table));
        Assert.Equal(8, vol.getMicValue());
        vol.setMicValue(3);
        Assert.Equal(3, table.ucMicLevel);
    }

    [Fact]
    public void MicGainScalesByLevelAndClamps()
    {
        VolController vol = new VolController();
        TONE_TABLE table = new TONE_TABLE();
        table.ucMicLevel = 4;
        vol.RegisterVolumeController(&table);
        vol.setMultiplier(0, 0);
        // 7 bytes: three samples and an odd byte, which stays as it is.
        short[] samples = { 1000, 20000, -20000, 7 };
        // At level 4 each sample is multiplied by 2.25, so 1000 becomes 2250. The value 20000
        // would become 45000 and -20000 would become -45000, so both clamp to the 16-bit limits.
        Assert.Equal(new short[] { 2250, 32767, -32768, 7 }, Mic(vol, samples, 7));

        table.ucMicLevel = 0;
        // At level 0 the samples come back unchanged.
        Assert.Equal(new short[] { 1000, -3 }, Mic(vol, new short[] { 1000, -3 }, 4));
        Assert.False(vol.MicVolumeAmplifier(null, 4));
        fixed (short* buffer = samples)
        {
            Assert.False(vol.MicVolumeAmplifier((sbyte*)buffer, 0));
        }
    }

    [Fact]
    public void IncomingGainFollowsHandsetOrSpeakerLevel()
    {
        VolController vol = new VolController();
        short[] unregistered = { 1000, -1000 };
        // With no table registered, the incoming path returns true and leaves the samples as they
        // are.
        Assert.True(Incoming(vol, unregistered, 1));
        Assert.Equal(new short[] { 1000, -1000 }, unregistered);

        TONE_TABLE table = new TONE_TABLE();
        table.ucHandsetlevel = 2;
        table.ucSpeakerLevel = 3;
        vol.RegisterVolumeController(&table);
        vol.setMultiplier(0, 0);

        short[] handset = { 1000, -1000 };
        Assert.True(Incoming(vol, handset, 0));
        // Status 0 uses the handset level, where 2 gives a factor of 4. Status 3 uses the speaker
        // level, where 3 gives 3.4. A handset level of 4 gives silence.
        Assert.Equal(new short[] { 4000, -4000 }, handset);

        short[] speaker = { 1000, -1000 };
        Assert.True(Incoming(vol, speaker, 3));
        Assert.Equal(new short[] { 3400, -3400 }, speaker);

        table.ucHandsetlevel = 4;
        short[] silenced = { 1000, -1000 };
        Assert.True(Incoming(vol, silenced, 0));
        Assert.Equal(new short[] { 0, 0 }, silenced);

        short[] kept = { 1000 };
        // Statuses 4 and -1 are refused and leave the buffer unchanged.
        Assert.False(Incoming(vol, kept, 4));
        Assert.False(Incoming(vol, kept, -1));
        Assert.Equal(1000, kept[0]);
    }
}
