namespace evteRo.GEO
{
    /// <summary>
    /// LINE_COEFFICIENTS 结构
    /// </summary>
    public struct LineCoefficients
    {
        /// <summary>
        /// 直线系数（A*x+B*y+C=0）
        /// </summary>
        public float A, B, C;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="a">直线系数（A*x+B*y+C=0）</param>
        /// <param name="b">直线系数（A*x+B*y+C=0）</param>
        /// <param name="c">直线系数（A*x+B*y+C=0）</param>
        public LineCoefficients(float a, float b, float c)
        {
            A = a;
            B = b;
            C = c;
        }
    }
}
