using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using MVVM_S.Samples.HelpDesk.Web.Models;

// The model's relationships, as EF4 needs them declared for the EntityObject classes of this assembly.
[assembly: EdmSchema]
[assembly: EdmRelationship("HelpdeskModel", "FK_Ticket_Category", "Category", RelationshipMultiplicity.One, typeof(Category), "Ticket", RelationshipMultiplicity.Many, typeof(Ticket), true)]
[assembly: EdmRelationship("HelpdeskModel", "FK_Note_Ticket", "Ticket", RelationshipMultiplicity.One, typeof(Ticket), "Note", RelationshipMultiplicity.Many, typeof(Note), true)]
[assembly: EdmRelationship("HelpdeskModel", "FK_Ticket_Office", "Office", RelationshipMultiplicity.ZeroOrOne, typeof(Office), "Ticket", RelationshipMultiplicity.Many, typeof(Ticket), true)]
[assembly: EdmRelationship("HelpdeskModel", "FK_User_Office", "Office", RelationshipMultiplicity.One, typeof(Office), "User", RelationshipMultiplicity.Many, typeof(User), true)]
[assembly: EdmRelationship("HelpdeskModel", "FK_Ticket_ResolvedBy", "User", RelationshipMultiplicity.ZeroOrOne, typeof(User), "Ticket", RelationshipMultiplicity.Many, typeof(Ticket), true)]
[assembly: EdmRelationship("HelpdeskModel", "FK_Ticket_UpdatedBy", "User", RelationshipMultiplicity.ZeroOrOne, typeof(User), "Ticket", RelationshipMultiplicity.Many, typeof(Ticket), true)]
[assembly: EdmRelationship("HelpdeskModel", "FK_Ticket_User", "User", RelationshipMultiplicity.ZeroOrOne, typeof(User), "Ticket", RelationshipMultiplicity.Many, typeof(Ticket), true)]
