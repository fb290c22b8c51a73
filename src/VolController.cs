/*
 * Scales 16-bit PCM audio buffers in place, using gains derived from volume levels held in an
 * externally owned TONE_TABLE. A caller registers the table pointer, and setMultiplier sets the
 * base multipliers. On every call, each amplifier reads the current level from the table, turns it
 * into a gain of base × step + 1, multiplies each sample and clamps the result to the signed
 * 16-bit range. Until setMultiplier runs, both bases are 0, so every computed gain is exactly 1.
 * Microphone buffers use the mic level; incoming buffers use the handset or speaker level, chosen
 * by phone status.
 */
using System;
using System.Runtime.InteropServices;

public class VolController
{
    /// <summary>
    /// Points into memory this class does not own or free; it must stay valid for as long as any
    /// method here is called.
    /// </summary>
    private unsafe TONE_TABLE* ptr_ToneTableRef;

    /// <summary>
    /// Base gains per level step, set only through setMultiplier.
    /// </summary>
    private float microphoneMultiplier;
    private float voiceMultiplier;

    public unsafe VolController()
    {
        this.ptr_ToneTableRef = null;
        this.microphoneMultiplier = 0.0f;
        this.voiceMultiplier = 0.0f;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool RegisterVolumeController(TONE_TABLE* toneTableRef)
    {
        if (toneTableRef == null)
        {
            return false;
        }

        this.ptr_ToneTableRef = toneTableRef;

        return true;
    }

    public unsafe int getMicValue()
    {
        TONE_TABLE* tt = this.ptr_ToneTableRef;
        if(tt!= null)
        {
            int mic_volume = tt->ucMicLevel;
            // Only levels 1 to 11 are reported; 0, negatives, 12 and above, and a missing table
            // all read as 5.
            if(mic_volume <= 0 || mic_volume >= 12)
            {
                return 5; //def value
            }
            else
            {
                return mic_volume;
            }
        }
        else
        {
            return 5; //def value
        }
    }
    public unsafe void setMicValue(int micVol)
    {
        TONE_TABLE* tt = this.ptr_ToneTableRef;
        if (tt != null)
        {
            // Written without a range check; getMicValue maps out-of-range values back to 5 when
            // read.
            tt->ucMicLevel = micVol;
        }
    }

    //MicVolumeAmplifier
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool MicVolumeAmplifier(sbyte* in_buffer, int in_len)
    {
        if((in_len > 0) && (in_buffer != null))
        {
            short* waveform = (short*)in_buffer;
            float multiplier;
            TONE_TABLE* tt = this.ptr_ToneTableRef;
            int ucMicLevel;
            if(tt != null)
            {
                ucMicLevel = tt->ucMicLevel;
                if (ucMicLevel <= 0 && ucMicLevel >= 12)
                {
                    ucMicLevel = 5;
                }
            }
            else
            {
                ucMicLevel = 5;
            }

            // Levels from -1 to 12 go through the formula; any other value, such as a negative
            // written by setMicValue, gets a fixed gain of 1.25.
            if(ucMicLevel >= -1 && ucMicLevel <= 12)
            {
                if(ucMicLevel == 0)
                {
                    multiplier = 1.0f;
                }
                else
                {
                    // With base 0.25 and level 5, the gain is 0.25 × 6 + 1 = 2.5.
                    multiplier = (float)((double)this.microphoneMultiplier * (ucMicLevel + 1) + 1.00d);
                }
            }
            else
            {
                multiplier = 1.25f;
            }
            // Converts the byte length to a sample count; an odd trailing byte is left untouched,
            // so 7 bytes give 3 samples.
            int waveSize = (in_len >> 1);
            if(0 < waveSize)
            {
                unchecked
                {
                    // The count runs down as an unsigned value; the guard above ensures the
                    // do-while starts with at least one sample.
                    uint i = (uint) waveSize;
                    do
                    {
                        short sample = *waveform;
                        float amplified = (float)(sample * (double)multiplier);
                        if (sample > 0)
                        {
                            // Clamps overflow: at gain 2.5, sample 20000 becomes 50000, which is
                            // stored as 32767.
                            if (amplified >= 32767.0d)
                            {
                                amplified = 32767.0f;
                            }

                            // The cast truncates toward zero, so 3 × 1.3 = 3.9 is stored as 3.
                            if(amplified > 0.0d)
                            {
                                *waveform = (short)amplified;
                            }
                            else
                            {
                                *waveform = 0;
                            }

                        }
                        else
                        {
                            // Zero samples also land here; they give 0 and are written as 0.
                            if (amplified <= -32768.0d)
                            {
                                amplified = -32768.0f;
                            }

                            if (amplified < 0.0d)
                            {
                                *waveform = (short)amplified;
                            }
                            else
                            {
                                *waveform = 0;
                            }

                        }

                        waveform++;
                        i--;
                    } while (i > 0);
                }
            }

            return true;
        }

        return false;
    }

    //IncomingVolumeAmplifier
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IncomingVolumeAmplifier(byte* in_buffer, int in_len, int SP_PHONE_STATUS)
    {
        // The unsigned cast makes negative statuses fail the check, so only statuses 0 to 3 are
        // processed.
        if(((in_buffer != null) && (in_len > 0)) && ((uint)SP_PHONE_STATUS <= 3))
        {
            TONE_TABLE* tt = this.ptr_ToneTableRef;
            // Without a registered table, both levels are 0, which leaves the audio as it is.
            int ucHandsetlevel = (tt != null) ? tt->ucHandsetlevel : 0;
            int ucSpeakerLevel = (tt != null) ? tt->ucSpeakerLevel : 0;
            short* waveform = (short*)in_buffer;
            // If the chosen level is out of its range, the gain stays 0 and every sample is
            // written as 0.
            float multiplier = 0.0f;
            if(SP_PHONE_STATUS == 0)
            {
                if ((uint)ucHandsetlevel <= 3)
                {
                    if (0 == ucHandsetlevel)
                    {
                        multiplier = 1.0f;
                    }
                    else
                    {
                        // Handset levels 0 to 3 step by two: with base 0.6 and level 3, the gain
                        // is 0.6 × 7 + 1 = 5.2.
                        multiplier = (float)((double)this.voiceMultiplier * (ucHandsetlevel * 2 + 1) + 1.00d);
                    }
                }
            }
            else
            {
                if((uint)ucSpeakerLevel <= 11)
                {
                    if (0 == ucSpeakerLevel)
                    {
                        multiplier = 1.0f;
                    }
                    else
                    {
                        // Speaker levels 0 to 11 step by one: with base 0.6 and level 11, the gain
                        // is 0.6 × 12 + 1 = 8.2.
                        multiplier = (float)((double)this.voiceMultiplier * (ucSpeakerLevel + 1) + 1.00d);
                    }
                }
            }

            // The sample loop below matches the microphone path: it works in place, clamps to the
            // 16-bit range and truncates toward zero.
            int waveSize = (in_len >> 1);
            if (0 < waveSize)
            {
                unchecked
                {
                    uint i = (uint)waveSize;
                    do
                    {
                        short sample = *waveform;
                        float amplified = (float)(sample * (double)multiplier);

                        if (sample > 0)
                        {
                            if (amplified >= 32767.0d)
                            {
                                amplified = 32767.0f;
                            }

                            if (amplified > 0.0d)
                            {
                                *waveform = (short)amplified;
                            }
                            else
                            {
                                *waveform = 0;
                            }

                        }
                        else
                        {
                            if (amplified <= -32768.0d)
                            {
                                amplified = -32768.0f;
                            }

                            if (amplified < 0.0d)
                            {
                                *waveform = (short)amplified;
                            }
                            else
                            {
                                *waveform = 0;
                            }

                        }

                        waveform++;
                        i--;
                    } while (i > 0);
                }
            }

            return true;
        }

        return false;

    }

    public void setMultiplier(float micMult, float voiceMult)
    {
        // Zero, negative and NaN inputs all fail this test and fall back to the defaults 0.25 and
        // 0.6.
        if(micMult > 0.0f)
        {
            this.microphoneMultiplier = micMult; 
        }
        else
        {
            this.microphoneMultiplier = 0.25f;
        }
        if (voiceMult > 0.0f)
        {
            this.voiceMultiplier = voiceMult;
        }
        else
        {
            this.voiceMultiplier = 0.6f;
        }
    }
    public void ReleaseResources()
    {
        // Only finalization is suppressed; the table pointer stays set, and the object remains
        // usable.
        GC.SuppressFinalize(this);
    }
}
