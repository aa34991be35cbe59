/*
 * Exposes one template action record, an instance allocated through the CClasseWDL layer, as .NET
 * properties: all of them strings except one decimal. Construction passes the action code by
 * reference and allocates the instance with the identifier set by the static constructor. It then
 * copies the first parameter back into the caller's variable. Each getter runs PrepareAppel, names
 * the member in GetMembreInstance, fetches the value with pGetReturnedValue and converts it with
 * Convert.ChangeType. Each setter runs PrepareAppel, AddParam and SetMembreInstance. Nothing is
 * cached locally, so every property access is a fresh round trip through this layer.
 */
namespace QUARANIA {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class cTemplateAction : WDClasse {
        /// <summary>
        /// One value for all cTemplateAction objects; it is set once by the static constructor and
        /// passed to AlloueInstance by every object built through the public constructor.
        /// </summary>
        protected internal static int m_nIdentifier;
        /// <summary>
        /// Per-object handle: every property below names its member through this field, while
        /// parameters and results pass through static CClasseWDL calls.
        /// </summary>
        protected internal CClasseWDL m_clClasseWDL = new CClasseWDL();
        /// <summary>
        /// Keeps only the new CClasseWDL from the field initializer. clWDL is not stored and no
        /// AlloueInstance call is made, so this object gets no instance the way the ref constructor
        /// gives one.
        /// </summary>
        protected internal cTemplateAction ( CClasseWDL clWDL ) {
        }
        /// <summary>
        /// If nInitWDL throws, the type is left unusable and every later use raises
        /// TypeInitializationException. So no accessor ever runs before the identifier is set here.
        /// </summary>
        static cTemplateAction() {
            // cMatterInfo makes the same nInitWDL call with the same four arguments, and each
            // class keeps the result in its own static field.
            m_nIdentifier = CClasseWDL.nInitWDL( "" , "CaseFunNET.WDL" , 0 , 9 );
        }
        public string ActionCode { get {
// PrepareAppel is the first step of every getter and setter here. The name passed next must match
// the library member exactly. Each literal equals its property name, so renaming a property keeps
// the link, while changing the string alters which member is read or written.
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("ActionCode");
// A string value comes back unchanged and a null value comes back as null, so any of these string
// properties can return null. A number comes back as its text in the current culture, for example
// 5 as "5".
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
// AddParam queues the new value after PrepareAppel and before SetMembreInstance names the member
// that receives it; a null string is passed on with no check here.
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("ActionCode");
} }
        public string DESC { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("DESC");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("DESC");
} }
        public string WKTCode { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("WKTCode");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("WKTCode");
} }
        public string ACTType { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("ACTType");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("ACTType");
} }
        public string ACTIONCategory { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("ACTIONCategory");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("ACTIONCategory");
} }
        public string STATUS { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("STATUS");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("STATUS");
} }
        public string PROCESSTYPE { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("PROCESSTYPE");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("PROCESSTYPE");
} }
        public string PUBLISHER { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("PUBLISHER");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("PUBLISHER");
} }
        public string UPDATEFIELD { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("UPDATEFIELD");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("UPDATEFIELD");
} }
        public string UPDATEVALUE { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("UPDATEVALUE");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("UPDATEVALUE");
} }
        public string HIGHLIGHTED { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("HIGHLIGHTED");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("HIGHLIGHTED");
} }
        public string MILESTONETYPE { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("MILESTONETYPE");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("MILESTONETYPE");
} }
        public string PRIORITY { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("PRIORITY");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("PRIORITY");
} }
        public string NEXTACTIONOPTIONAL { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("NEXTACTIONOPTIONAL");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("NEXTACTIONOPTIONAL");
} }
        /// <summary>
        /// BILLABLE is typed string, as are HIGHLIGHTED, NEXTACTIONOPTIONAL and
        /// AuthorisationRequired, so ChangeType gives text here; the only bool property in these
        /// two classes is cMatterInfo.Closed.
        /// </summary>
        public string BILLABLE { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("BILLABLE");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("BILLABLE");
} }
        public string EMAIL { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("EMAIL");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("EMAIL");
} }
        public string BILLDESCRIPTION { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("BILLDESCRIPTION");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("BILLDESCRIPTION");
} }
        public string AssignActionTo { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("AssignActionTo");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("AssignActionTo");
} }
        public string AssignHandler { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("AssignHandler");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("AssignHandler");
} }
        public string AssignTeamActionTo { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("AssignTeamActionTo");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("AssignTeamActionTo");
} }
        public string AssignTeam { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("AssignTeam");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("AssignTeam");
} }
        public decimal ChargeValue { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("ChargeValue");
// ChargeValue is the one numeric member of this class. ChangeType to decimal converts a double or
// integer result, for example 12.5 to 12.5m, and parses text using the current culture. A null
// result throws InvalidCastException.
object a=CClasseWDL.pGetReturnedValue(typeof(decimal));return (decimal)System.Convert.ChangeType(a,typeof(decimal));} set {
CClasseWDL.PrepareAppel();
// Unlike the getter, no conversion happens here: the decimal goes to AddParam as it is.
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("ChargeValue");
} }
        public string Arrangement { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("Arrangement");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("Arrangement");
} }
        public string ChargeInterest { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("ChargeInterest");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("ChargeInterest");
} }
        public string Description { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("Description");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("Description");
} }
        public string AutoPopulate { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("AutoPopulate");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("AutoPopulate");
} }
        public string RequiredAction { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("RequiredAction");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("RequiredAction");
} }
        public string AuthorisationRequired { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("AuthorisationRequired");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("AuthorisationRequired");
} }
        public string Authby { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("Authby");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("Authby");
} }
        public string ConfirmByPW { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("ConfirmByPW");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("ConfirmByPW");
} }
        public cTemplateAction( ref string sActionCode ) {
            CClasseWDL.PrepareAppel();
            // sActionCode is the only parameter pending when AlloueInstance runs, so the caller's
            // current value is what the allocation receives.
            CClasseWDL.AddParam(sActionCode);
            // The static constructor has already run by the time this body executes, so
            // m_nIdentifier holds the nInitWDL result.
            m_clClasseWDL.AlloueInstance( m_nIdentifier , "cTemplateAction" );
            // Reads parameter 0 back after allocation and writes it into the caller's variable.
            // Afterwards the caller holds whatever CClasseWDL reports for that slot, which may
            // differ from what was passed in. The cast gives null for a null slot and throws
            // InvalidCastException if the slot holds a non-string.
            sActionCode = (string)CClasseWDL.pGetParam(0);
        }
    }
}
