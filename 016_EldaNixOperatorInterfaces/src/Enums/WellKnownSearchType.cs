namespace EldaNix.Operator.Interfaces.Enums
{
    /// <summary>
    /// Values up to Keywords = 25 are fixed explicitly. From Tag1 onward they count up implicitly:
    /// Tag1 is 26, Optional1 is 31, Optional50 is 80 and Any is 81. Inserting a member shifts every
    /// value after it, so add new ones after Any.
    /// </summary>
    public enum WellKnownSearchType
    {
        None = 0,
        UniqueId=1,

        Firstname=2,
        Surname=3,
        CommonName=4,

        Title=5,
        Email=6,

        Phone=7,
        Mobile=8,
        HomePhone=9,

        Fax=10,
        IsdnNumber=11,

        PostalAddress=12,
        PostalCode=13,
        City=14,
        Location=15,
        Country=16,

        UserImage=17,
        Company=18,
        Department=19,
        Room=20,
        Group=21,

        Pager=22,
        CustomData=23,
        OperatorInformation=24,
        
        Keywords=25,
        
        Tag1,
        Tag2,
        Tag3,
        Tag4,
        Tag5,

        Optional1,
        Optional2,
        Optional3,
        Optional4,
        Optional5,
        Optional6,
        Optional7,
        Optional8,
        Optional9,
        Optional10,
        Optional11,
        Optional12,
        Optional13,
        Optional14,
        Optional15,
        Optional16,
        Optional17,
        Optional18,
        Optional19,
        Optional20,
        Optional21,
        Optional22,
        Optional23,
        Optional24,
        Optional25,
        Optional26,
        Optional27,
        Optional28,
        Optional29,
        Optional30,
        Optional31,
        Optional32,
        Optional33,
        Optional34,
        Optional35,
        Optional36,
        Optional37,
        Optional38,
        Optional39,
        Optional40,
        Optional41,
        Optional42,
        Optional43,
        Optional44,
        Optional45,
        Optional46,
        Optional47,
        Optional48,
        Optional49,
        Optional50,

        /// <summary>
        /// Any must stay last.
        /// </summary>
        Any,
    }
}
