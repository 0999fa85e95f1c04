/*
 * Bundles one patient's Patient and Other records with lists of Insurance, Kouhi and MyNumber
 * entries. All are public fields that the constructor creates empty. The MyNumber list carries no
 * patient ID of its own.
 */
using System.Collections.Generic;

namespace ORCAConnect
{
    /// <summary>
    /// 患者情報（personalクラス）
    /// </summary>
    public class Personal
    {
        public Patient _Patient;
		public List<Insurance> _InsuranceList;
		public List<Kouhi> _KouhiList;
		public Other _Other;
        public List<MyNumber> _MyNumberList;

        public Personal()
        {
            _Patient = new Patient();
            _Other = new Other();
            _InsuranceList = new List<Insurance>();
            _KouhiList = new List<Kouhi>();
            _MyNumberList = new List<MyNumber>();
        }
    }
}
