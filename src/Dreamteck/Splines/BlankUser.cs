/*
 * A spline user subclass whose late-run, build and post-build hooks only defer to the base
 * implementations, adding no behaviour.
 */
namespace Dreamteck.Splines
{
    public class BlankUser : SplineUser
    {
        void Start()
        {

        }

        protected override void LateRun()
        {
            base.LateRun();
        }

        protected override void Build()
        {
            base.Build();
        }

        protected override void PostBuild()
        {
            base.PostBuild();
        }
    }
}
