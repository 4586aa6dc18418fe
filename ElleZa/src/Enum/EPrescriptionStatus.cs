/*
 * Prescription states numbered 1 to 3: WaitingSigning, Signed and SentToSGK.
 */
using System;

namespace ElleZa.Enum
{
    [Serializable]
    public enum EPrescriptionStatus  
    {
        WaitingSigning = 1,
        Signed,
        SentToSGK
    }
}
