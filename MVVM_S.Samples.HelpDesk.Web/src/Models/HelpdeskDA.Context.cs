namespace MVVM_S.Samples.HelpDesk.Web.Models
{
    /// <Metadata>
    /// <ClassMetadata class="Ticket">
    ///     <PropertyMetadataCollection>
    ///         <PropertyMetadata field="Category">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="CategoryID">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="Details">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="EscalationLevel">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="Notes">
    ///             <IncludeAttribute include="true"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="Office">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="OfficeID">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="Opened">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="Resolved">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="ResolvedBy">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="ResolvedByUser">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="TicketFor">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="TicketID">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="Title">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="Updated">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="UpdatedBy">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="UpdatedByUser">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="UserID">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///     </PropertyMetadataCollection>
    /// </ClassMetadata>
    /// <ClassMetadata class="User">
    ///     <PropertyMetadataCollection>
    ///         <PropertyMetadata field="Active">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="DisplayName">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="MyTickets">
    ///             <IncludeAttribute include="true"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="Office">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="OfficeID">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="Phone">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="ResolvedTickets">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="UpdatedTickets">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="UserID">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///         <PropertyMetadata field="UserName">
    ///             <IncludeAttribute include="false"/>
    ///         </PropertyMetadata>
    ///     </PropertyMetadataCollection>
    /// </ClassMetadata>
    /// </Metadata>
}
