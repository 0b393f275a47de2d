namespace Plugin_Channel_SimpleNoise
{
    /// <summary>
    /// Wrapper class for handling Uniform, Gaussian RNG
    /// </summary>
    public interface RNG
    {
        /// <summary>
        /// The seed pair sets the generator state, and the same pair always yields the same
        /// sequence.
        /// </summary>
        void Reset(int Seed1, int Seed2);
        /// <summary>
        /// Callers subtract 0.5 to centre the value.
        /// </summary>
        double GetNext();
    }

    public enum RNG_Type
    {
        Uniform,
        Gaussian
    }

    public enum Noise_Behaviour
    {
        Additive,
        Multiplicative
    }
}
