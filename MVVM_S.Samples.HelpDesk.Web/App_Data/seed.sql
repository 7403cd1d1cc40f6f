-- A small seed: categories, offices, users, open and resolved tickets with notes.
INSERT INTO "Category" ("CategoryID", "CategoryName", "Active") VALUES
    ('HW', 'Hardware', true), ('SW', 'Software', true), ('NET', 'Network', true), ('FAX', 'Fax machines', false);
INSERT INTO "Office" ("OfficeID", "OfficeName", "Active") VALUES
    ('DEN', 'Denver', true), ('ATL', 'Atlanta', true), ('NYC', 'New York', true), ('BOS', 'Boston', false);
INSERT INTO "User" ("UserName", "DisplayName", "Phone", "OfficeID", "Active") VALUES
    ('jsmith', 'Jane Smith', '303-555-0101', 'DEN', true),
    ('bjones', 'Bob Jones', '404-555-0102', 'ATL', true),
    ('akim', 'Alex Kim', '212-555-0103', 'NYC', true),
    ('cold', 'Carl Old', '617-555-0104', 'BOS', false);
INSERT INTO "Ticket" ("OfficeID", "UserID", "CategoryID", "Opened", "EscalationLevel", "Title", "Details", "Resolved", "ResolvedBy", "Updated", "UpdatedBy") VALUES
    ('DEN', 1, 'HW', '2026-11-02 09:00', 0, 'Printer jams on every page', 'The second floor printer jams.', NULL, NULL, '2026-11-03 10:00', 1),
    ('ATL', 2, 'NET', '2026-11-04 08:30', 1, 'VPN drops every hour', NULL, NULL, NULL, '2026-11-06 16:45', 2),
    ('NYC', 3, 'SW', '2026-10-20 14:00', 0, 'Spreadsheet add-in missing', 'After the upgrade the add-in is gone.', '2026-10-22 11:00', 1, '2026-10-22 11:00', 1),
    ('DEN', 1, 'SW', '2026-11-05 13:15', 2, 'Mail client crashes', 'Crashes when opening attachments.', NULL, NULL, '2026-11-05 13:15', 1);
INSERT INTO "Note" ("TicketID", "EnteredBy", "Entered", "Text") VALUES
    (1, 'Jane Smith', '2026-11-02 09:05', 'Paper tray checked.'),
    (1, 'Bob Jones', '2026-11-03 10:00', 'Ordered a new roller.'),
    (2, 'Bob Jones', '2026-11-06 16:45', 'Router firmware updated.'),
    (3, 'Jane Smith', '2026-10-22 11:00', 'Add-in reinstalled.');
