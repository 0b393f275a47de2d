/*
 * Approximates a bell-shaped generator by averaging several draws from one Uniform generator,
 * which Reset seeds.
 */
namespace Plugin_Channel_SimpleNoise
{
    public class Gaussian : RNG
    {
        private const int N = 3; // Order of approximation
        Uniform UniformRNG;



        public Gaussian()
        {
            UniformRNG = new Uniform();
        }

        public void Reset(int Seed1, int Seed2)
        {
            UniformRNG.Reset(Seed1, Seed2);
        }

        public double GetNext()
        {
            double x = 0;
            for (int n = 0; n < N; n++)
                x += UniformRNG.GetNext();
            // Dividing by N keeps results within the uniform range, clustered near its middle.
            x = x / N;
            return x;
        }
    }
}
