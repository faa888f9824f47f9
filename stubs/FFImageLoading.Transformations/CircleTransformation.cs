// Stand-in for the FFImageLoading.Transformations package: the circle crop keeps its border settings;
// no pixels are transformed, as no image is shown.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
        public double BorderSize { get; set; }
        public string BorderHexColor { get; set; }
    }
}
