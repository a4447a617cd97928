-- ProjectManagementDbContext's tables.
CREATE TABLE IF NOT EXISTS "Projects" (
  "Id" uuid PRIMARY KEY,
  "ApplicationId" uuid NOT NULL,
  "Code" text,
  "Name" text,
  "ManagementObj" text[]
);
CREATE TABLE IF NOT EXISTS "Tasks" (LIKE "Projects" INCLUDING ALL);
