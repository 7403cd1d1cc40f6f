-- Help Desk schema for PostgreSQL. Keys TicketID, NotesID and UserID are generated; deleting a ticket removes its notes.
CREATE TABLE "Category" (
    "CategoryID" varchar(8) NOT NULL PRIMARY KEY,
    "CategoryName" varchar(50) NOT NULL,
    "Active" boolean NOT NULL
);
CREATE TABLE "Office" (
    "OfficeID" varchar(8) NOT NULL PRIMARY KEY,
    "OfficeName" varchar(50) NOT NULL,
    "Active" boolean NOT NULL
);
CREATE TABLE "User" (
    "UserID" serial PRIMARY KEY,
    "UserName" varchar(50) NOT NULL,
    "DisplayName" varchar(100),
    "Phone" varchar(16),
    "OfficeID" varchar(8) NOT NULL,
    "Active" boolean NOT NULL,
    CONSTRAINT "FK_User_Office" FOREIGN KEY ("OfficeID") REFERENCES "Office" ("OfficeID")
);
CREATE TABLE "Ticket" (
    "TicketID" serial PRIMARY KEY,
    "OfficeID" varchar(8),
    "UserID" integer,
    "CategoryID" varchar(8) NOT NULL,
    "Opened" timestamp NOT NULL,
    "EscalationLevel" smallint NOT NULL,
    "Title" varchar(100) NOT NULL,
    "Details" text,
    "Resolved" timestamp,
    "ResolvedBy" integer,
    "Updated" timestamp,
    "UpdatedBy" integer,
    CONSTRAINT "FK_Ticket_Category" FOREIGN KEY ("CategoryID") REFERENCES "Category" ("CategoryID"),
    CONSTRAINT "FK_Ticket_Office" FOREIGN KEY ("OfficeID") REFERENCES "Office" ("OfficeID"),
    CONSTRAINT "FK_Ticket_ResolvedBy" FOREIGN KEY ("ResolvedBy") REFERENCES "User" ("UserID"),
    CONSTRAINT "FK_Ticket_UpdatedBy" FOREIGN KEY ("UpdatedBy") REFERENCES "User" ("UserID"),
    CONSTRAINT "FK_Ticket_User" FOREIGN KEY ("UserID") REFERENCES "User" ("UserID")
);
CREATE TABLE "Note" (
    "NotesID" serial PRIMARY KEY,
    "TicketID" integer NOT NULL,
    "EnteredBy" varchar(50) NOT NULL,
    "Entered" timestamp NOT NULL,
    "Text" text NOT NULL,
    CONSTRAINT "FK_Note_Ticket" FOREIGN KEY ("TicketID") REFERENCES "Ticket" ("TicketID") ON DELETE CASCADE
);
